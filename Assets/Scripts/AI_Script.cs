using UnityEngine;

/// <summary>
/// A rival car: once the race starts it drives the HUD's waypoints in order at its speed, facing the
/// way it goes, and stops for good when the player finishes. Its checkpoint is the name of the last
/// "Checkpoints" trigger it entered.
/// </summary>
public class AI_Script : MonoBehaviour {

	public static bool stopCarbool;
	public static bool triggercrossed;
	public int checkPoint;
	public float speed = 20;
	int waypoint;

	void Awake()
	{
		stopCarbool = false;
		triggercrossed = false;
	}

	void Update()
	{
		Transform[] waypoints = SimpleGUI.selfInstance.waypoints;
		if (stopCarbool || waypoint >= waypoints.Length)
		{
			return;
		}
		transform.LookAt(waypoints[waypoint]);
		transform.position = Vector3.MoveTowards(transform.position, waypoints[waypoint].position, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, waypoints[waypoint].position) < 0.01f)
		{
			waypoint++;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("Checkpoints"))
		{
			checkPoint = int.Parse(other.gameObject.name);
		}
	}
}
