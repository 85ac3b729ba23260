using UnityEngine;

/// <summary>
/// Race state on the "Main" object: the lap and checkpoint counters, the effect style and the control
/// flags, all static so every script reaches them; and the reset of the player car to a checkpoint.
/// </summary>
public class CarMain : MonoBehaviour {

	public static int currentLap;
	public static int currentCheckpoint;
	public static int switchfriction;
	public static bool stopContols;
	public static bool tilt;
	public Transform[] checkPointArray;

	void Awake()
	{
		// The statics outlive level loads, so each race starts them afresh.
		currentLap = 0;
		currentCheckpoint = 0;
		switchfriction = 0;
		stopContols = false;
		tilt = PlayerPrefs.GetString("tiltControl") == "True" || PlayerPrefs.GetString("GamepadControl") == "True";
	}

	/// <summary>
	/// Puts the player car on the pose of the last checkpoint it passed (the first before any), standing still.
	/// </summary>
	public void Reset()
	{
		Transform checkpoint = checkPointArray[Mathf.Max(currentCheckpoint - 1, 0)];
		GameObject player = GameObject.FindGameObjectWithTag("playerControl");
		player.transform.position = checkpoint.position;
		player.transform.rotation = checkpoint.rotation;
		player.rigidbody.velocity = Vector3.zero;
		player.rigidbody.angularVelocity = Vector3.zero;
	}
}
