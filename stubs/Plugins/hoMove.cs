// Stand-in for the third-party waypoint mover (not the package itself): a path of waypoints, and a mover
// that takes its object along them at its speed, facing the way it goes.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}

public class hoMove : MonoBehaviour
{
    public PathManager pathContainer;
    public float speed = 10;
    int next = -1;

    // Enabled with a path, it sets off from where it stands toward the first waypoint.
    void OnEnable()
    {
        if (pathContainer) next = 0;
    }

    // Starts from the first waypoint.
    public void StartMove()
    {
        transform.position = pathContainer.waypoints[0].position;
        next = 1;
    }

    public void Stop()
    {
        next = -1;
    }

    void Update()
    {
        if (next < 0 || next >= pathContainer.waypoints.Length) return;
        var target = pathContainer.waypoints[next].position;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position.x == target.x && transform.position.y == target.y && transform.position.z == target.z) next++;
    }
}
