using UnityEngine;
using UnityEngine.UI;

public class applovinID : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Routes AppLovin callbacks to this object by its name, so renaming it breaks delivery.
		AppLovin.SetUnityAdListener(gameObject.name);
	}
}
