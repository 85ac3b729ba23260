/*
 * Fades a full-screen GUITexture to transparent when the scene starts. Update lerps its color
 * toward clear once startFading has run, then snaps it to clear when alpha reaches 0.2.
 */
using UnityEngine;

public class fader : MonoBehaviour {

	public float fadeSpeed = 1.5f;
	private bool sceneStarting = true;
	// Use this for initialization
	private bool startToFade ;
	void Awake () {
		startToFade = false;
		guiTexture.pixelInset = new Rect(0f,0f,Screen.width,Screen.height);
		Invoke ("startFading",0f);
	}
	void startFading()
	{
		startToFade = true;
	}
	// Update is called once per frame
	void Update () {
			if (startToFade && sceneStarting)
			{
				StartScene();
			}
	}
	void FadeToClear(){
		// Each frame closes fadeSpeed*deltaTime of the remaining gap (1.5×0.02 = 3%), so alpha
		// only approaches zero; the 0.2 cutoff ends the fade.
		guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	void StartScene()
	{
		FadeToClear ();
		if (guiTexture.color.a <= 0.2f)
		{
			guiTexture.color = Color.clear;
			sceneStarting = false;
		}
	}
}
