/*
 * Raises the brightness of two lens flares in steps as a countdown runs down from 10. It is 0.5
 * above 8 s, 0.55 from 8 s down to above 5 s, and 0.89 from 5 s on, including below zero.
 */
using UnityEngine;

public class flares : MonoBehaviour
{
	public GameObject flarer;
	public GameObject flarel;
	/// <summary>
	/// Static, so all instances share it and each Start resets it to 10.
	/// </summary>
	public static float timer=10f;

	// Use this for initialization
	void Start () {
		timer = 10f;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= (Time.deltaTime);
		if (timer <=10f && timer>8f) {
			flarer.GetComponent<LensFlare>().brightness=0.5f;		
			flarel.GetComponent<LensFlare>().brightness=0.5f;
		}else if (timer <=8f && timer>5f) {
			flarer.GetComponent<LensFlare>().brightness=.55f;		
			flarel.GetComponent<LensFlare>().brightness=.55f;
		}else if (timer <=5f ) {
			flarer.GetComponent<LensFlare>().brightness=.89f;		
			flarel.GetComponent<LensFlare>().brightness=.89f;
		}
	}
}
