using UnityEngine;

/// <summary>
/// A car's main camera: it follows the player car from the view counter names and looks at it. Views 0
/// to 4 are the driving views that Next() steps through; view 5 is the finish view. In slow motion it
/// holds still and only turns to the car.
/// </summary>
public class CameraControl : MonoBehaviour {

	public int counter;
	public bool slowMotion;
	Transform player;
	// Camera positions in the car's own frame.
	Vector3[] views = { new Vector3(0, 3, -7), new Vector3(0, 5, -11), new Vector3(0, 1.5f, -4), new Vector3(0, 10, -6), new Vector3(-4, 2, -6), new Vector3(8, 2, 6) };
	Vector3 view;

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("playerControl").transform;
		Next();
	}

	public void Next()
	{
		counter = (counter + 1) % 5;
		levelCam();
	}

	public void levelCam()
	{
		view = views[counter];
	}

	void LateUpdate()
	{
		if (!slowMotion)
		{
			transform.position = player.TransformPoint(view);
		}
		transform.LookAt(player);
	}
}
