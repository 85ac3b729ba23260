/*
 * Makes an attached UI Image blink. Every 0.5 s it alternates between yellow at 285×55 and white
 * at 279×48, because changecolor1 and changecolor2 keep scheduling each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class changecolor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("changecolor1", .5f);
	}

	void changecolor1 ()
	{
		gameObject.GetComponent<Image>().color = Color.yellow;
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (285f, 55f);
		Invoke ("changecolor2", .5f);
	}
	void changecolor2 ()
	{
		gameObject.GetComponent<Image>().color = Color.white;
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(279f,48f);
		Invoke ("changecolor1", .5f);
	}
}
