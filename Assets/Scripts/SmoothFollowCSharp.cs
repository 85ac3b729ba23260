using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour {

	// The target we are following
	private Transform target;
	// The distance in the x-z plane to the target
	public float distance =  10.0f;
	// the height we want the camera to be above the target
	public float height =  5.0f;
	public float heightDamping =  2.0f;
	public float rotationDamping =  3.0f;
	public bool ispause;

	/// <summary>
	/// Target is found once by tag; if it is missing LateUpdate does nothing.
	/// </summary>
	void Start () 
	{
		GameObject player = GameObject.FindGameObjectWithTag ("playerControl");
		if (player)
			target = player.transform;
	}
	/// <summary>
	/// LateUpdate runs after the target has moved this frame, so the camera does not lag a frame.
	/// </summary>
	void  LateUpdate ()
	{
		if (!target || ispause)
		{
			return;
		}
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, (target.position.y + height), heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Camera sits distance units behind the target along the damped yaw only, so target pitch
		// and roll do not swing it.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, (currentHeight), transform.position.z);

		
		// Always look at the target
		transform.LookAt (target);
	}
}
