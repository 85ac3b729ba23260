/*
 * Plays a level-slider animation for horizontal swipes of the first touch, and does nothing while
 * CarSelection.selectmode is set. The two flags block the same direction from replaying until the
 * opposite swipe happens.
 */
using UnityEngine;

public class SwipeLevels : MonoBehaviour
{
	private Vector2 startTouch;
	private bool playright_Anim;
	private bool playleft_Anim;
	// Use this for initialization
	void Awake () {
		playright_Anim = playleft_Anim= false;

	}
	
	// Update is called once per frame

	void Update () {

		if (CarSelection.selectmode) {
			return;
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) 
			{
				startTouch = touch.position;
			}
			
			if (touch.phase == TouchPhase.Moved)
			{
			}
			
			if (touch.phase == TouchPhase.Ended) 
			{
				// A swipe counts when the touch ends more than 100 px from where it began. For
				// example, start x 500 and end x 350 plays the left animation.
				if (startTouch.x - 100 > touch.position.x && !playleft_Anim)
				{
					print ("left");
					gameObject.animation.Play ("moveleft_LevelSlider",PlayMode.StopAll);
					playleft_Anim=true;
					playright_Anim=false;
				}
				
				
				if (startTouch.x + 100 < touch.position.x && !playright_Anim)
				{
					print ("right");
					playright_Anim=true;
					playleft_Anim=false;
					
					gameObject.animation.Play ("moveright_LevelSlider",PlayMode.StopAll);
				}

			}
		}
	}
	
}
