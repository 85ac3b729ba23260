using UnityEngine;

/// <summary>
/// Drives the player car once the race starts: it gains carAcceleration a second up to maxSpeed, both
/// saved by the car selection, steers by tilt, gamepad or taps, and adds the boosts while they last.
/// </summary>
public class CarControl : MonoBehaviour {

	public static bool skip;
	public static bool groundhit;
	public static bool carBoost;
	public static bool nitroboost;
	public static int switchCounter;
	public bool stopShake;
	public float distanceTravelled;
	public float currentHealth = 100;
	float turnSpeed = 60;
	float maxSpeed;
	float carAcceleration;
	float boost;
	float nitro;
	Vector3 lastPosition;
	static readonly string[] boostEnds = { "boosterOff", "booster2Off", "booster3Off", "booster4Off" };

	void Awake()
	{
		skip = groundhit = carBoost = nitroboost = false;
		switchCounter = 0;
		maxSpeed = PlayerPrefs.GetInt("maxSpeed");
		carAcceleration = PlayerPrefs.GetInt("carAcceleration");
	}

	void Start()
	{
		lastPosition = transform.position;
	}

	void Update()
	{
		distanceTravelled += Vector3.Distance(transform.position, lastPosition);
		lastPosition = transform.position;
		if (CarMain.stopContols)
		{
			return;
		}

		// Boost strength follows switchCounter (0 to 3); each level ends through its own method, and a
		// new boost cancels the pending end of the one before it.
		if (carBoost)
		{
			carBoost = false;
			boost = 5 * (switchCounter + 1);
			foreach (string end in boostEnds)
			{
				CancelInvoke(end);
			}
			Invoke(boostEnds[switchCounter], 3f);
		}

		float steer = 0;
		if (PlayerPrefs.GetString("GamepadControl") == "True")
		{
			if (CarMain.tilt)
			{
				steer = Input.GetAxisRaw("Horizontal");
			}
		}
		else if (PlayerPrefs.GetString("tiltControl") == "True")
		{
			if (CarMain.tilt)
			{
				steer = Input.acceleration.x;
			}
		}
		else if (PlayerPrefs.GetString("tapControl") == "True")
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				steer += Input.GetTouch(i).position.x < Screen.width / 2 ? -1 : 1;
			}
		}
		transform.Rotate(0, Mathf.Clamp(steer, -1, 1) * turnSpeed * Time.deltaTime, 0);

		// The speed is taken from the body each frame, so a reset that stops the body stops the car.
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
		speed = Mathf.MoveTowards(speed, maxSpeed + boost + nitro, carAcceleration * Time.deltaTime);
		rigidbody.velocity = transform.forward * speed;
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Opponent" || col.gameObject.tag == "Terrain" || col.gameObject.tag == "fence")
		{
			currentHealth = Mathf.Max(0, currentHealth - 10);
		}
	}

	public void nitroBoost()
	{
		nitroboost = true;
		nitro = 15;
		Invoke("boosternitroOff", 3f);
	}

	public void boosternitroOff()
	{
		nitroboost = false;
		nitro = 0;
		CancelInvoke("boosternitroOff");
	}

	public void boosterOff()
	{
		boost = 0;
		CancelInvoke("boosterOff");
	}

	public void booster2Off()
	{
		boost = 0;
		CancelInvoke("booster2Off");
	}

	public void booster3Off()
	{
		boost = 0;
		CancelInvoke("booster3Off");
	}

	public void booster4Off()
	{
		boost = 0;
		CancelInvoke("booster4Off");
	}
}
