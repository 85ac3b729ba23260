using UnityEngine;

/// <summary>
/// Shakes the main camera slightly while the player's nitro lasts, unless the game is paused or the
/// car has stopped the shake.
/// </summary>
public class shakerJS : MonoBehaviour {

	public static bool ispause;
	float amount = 0.1f;
	CarControl car;

	void Awake()
	{
		ispause = false;
	}

	void Start()
	{
		car = GameObject.FindGameObjectWithTag("playerControl").GetComponent<CarControl>();
	}

	// Runs after the camera has been placed this frame.
	void LateUpdate()
	{
		if (CarControl.nitroboost && !ispause && !car.stopShake)
		{
			transform.position += new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
		}
	}
}
