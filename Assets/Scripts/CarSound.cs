using UnityEngine;

/// <summary>
/// The engine sound of the player car: the pitch of its "Audio" source rises with speed, and the engine
/// revs freely while the car is airborne off a ramp.
/// </summary>
public class CarSound : MonoBehaviour {

	public bool rampjump;
	AudioSource engine;

	void Start()
	{
		engine = transform.FindChild("Audio").audio;
	}

	void Update()
	{
		engine.pitch = rampjump ? 2 : 0.5f + rigidbody.velocity.magnitude / 30;
	}
}
