/*
 * Runs one race scene's HUD and flow. Awake reads saved preferences to switch on one car's control
 * and camera set. Start caches the player and scene components and begins a chain of Invoke calls
 * that lights the start signal and then enables the player and opponent cars. Each Update ranks
 * the player against five AI cars by checkpoint count, handles boost input, and writes distance,
 * position and speed to UI Text fields. Pause, resume and the end-of-race methods share static
 * flags (CarMain.stopContols, shakerJS.ispause) with other scripts. When levelDialogue runs, the
 * finishing position picks CashEffect, which pays and advances "Mission", or LevelFail.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SimpleGUI : MonoBehaviour {

	private int totalnum=6;	
	public Transform bgMusic;	
	private GameObject carAudio;
	private CameraControl camcontrol;
	private float carSpeed;
	public bool isPause;
	/// <summary>
	/// Start sets the font sizes of m_Style and wrongway_Style as fractions of the screen width;
	/// boost_Style is not resized here.
	/// </summary>
	public GUIStyle m_Style = new GUIStyle();
	public GUIStyle boost_Style = new GUIStyle();
	public GUIStyle wrongway_Style = new GUIStyle();
	/// <summary>
	/// Update reads checkpoint from allCars[0..2] and allCars2[0..1], so these arrays need at least
	/// three and two entries.
	/// </summary>
	public AI_Script1[] allCars;
	public AI_Script[] allCars2;
	/// <summary>
	/// Each opponent's transform is used for the tie-break: allCars[0]→carObjects[0],
	/// allCars[1]→[3], allCars[2]→[4], allCars2[0]→[1], allCars2[1]→[2].
	/// </summary>
	public GameObject[] carObjects;
	private GameObject player;
	private SmoothFollowCSharp camfollow;
	private CarMain carmain_Script;
	private string playerdirection = string.Empty;

	public GameObject control1;
	public GameObject control2;
	public GameObject control3;
	public GameObject control4;

	public GameObject mainCamorange;
	public GameObject mainCamblue;
	public GameObject mainCamyellow;
	public GameObject mainCam_mclaren;
	public GameObject MapCamera;

	public GameObject playerposText;
    private shakerJS shakeCam;
    private frictionEffect playerScript;
	/// <summary>
	/// One-based race position. Update recomputes it until the lap is finished; with five opponents
	/// it ranges from 1 to 6.
	/// </summary>
	int position;
	/// <summary>
	/// Tested against Touch.position, whose origin is the bottom-left of the screen. It covers an
	/// area near the bottom-right whose width and height both scale with screen width.
	/// </summary>
	Rect boostRect;
	public Material whiteColor_Player;
	/// <summary>
	/// Static copy of position. Update sets it once the lap is finished, levelDialogue sets it
	/// again, and CashEffect and LevelFail read it to pick the reward.
	/// </summary>
	public static int playerPosition;
	 private AdsManager manager;
	private bool showOnce=true;
	public Image bluetoothTex;
	public Sprite color_bluetooth;
	public GameObject player_bodyColorWhite;


	public static SimpleGUI selfInstance;
	public static bool gamepadConnected;
	Color currentBlendColor;
	Color orangeColor;
	Color greyColor;
	/// <summary>
	/// A 1×1 texture that OnGUI stretches over the whole screen; GUI.color supplies its tint.
	/// </summary>
	Texture2D tintTexture;

	public Transform[] waypoints;
	public GameObject gamePlayPanel;
	public GameObject pausePanel;
	public GameObject levelClearPanel;
	public GameObject levelFailPanel;
	public GameObject lapComplete;
	public GameObject gamestats;
	public GameObject gamestats_singlepause;
	private bool gamestart;
	private bool levelCleared;
	private bool levelFailed;
	/// <summary>
	/// Mission number read in Awake. Restart writes it back, and StartRace shows health bars when
	/// it is 5 or more.
	/// </summary>
	private int levelno;
	public GameObject needleSprite;
	public GameObject[] trafficLights;
	public GameObject[] redLights;
	public GameObject[] OpponentCars;
	public GameObject[] OpponentCars2;
	public Sprite greenLight;
	public AI_Script[] AIScript;
	public AI_Script1[] AIScript1;
	public static bool raceFinished;
	private int InitialAngle;
	public GameObject pauseCam;



	void Awake() {
		// Time.timeScale is global and keeps its value across scene loads, so the scaled-down
		// value left by pause or GameOver is reset here.
		Time.timeScale = 1;
        once = false;

        levelno = PlayerPrefs.GetInt("Mission");
        print(levelno);
        // The first flag that is "True" wins, checked in this order: orange, blue, mclaren,
        // yellow, white. If none matches, the scene's default camera and control objects stay as
        // they are.
        if (PlayerPrefs.GetString("orangeCarControl")=="True")
		{
			mainCamorange.SetActive(true);
			mainCamblue.SetActive(false);
			mainCamyellow.SetActive(false);
			mainCam_mclaren.SetActive(false);
			control1.SetActive(true);
			control2.SetActive(false);
			control3.SetActive(false);
			control4.SetActive(false);
		}
		else if(PlayerPrefs.GetString("blueCarControl")=="True")
		{
			control2.SetActive(true);
			control1.SetActive(false);
			control3.SetActive(false);
			control4.SetActive(false);
			mainCamorange.SetActive(false);
			mainCamyellow.SetActive(false);
			mainCamblue.SetActive(true);
			mainCam_mclaren.SetActive(false);
		}
		else if(PlayerPrefs.GetString("mclarenCarControl")=="True")
		{
			control4.SetActive(true);
			control3.SetActive(false);
			control2.SetActive(false);
			control1.SetActive(false);
			mainCamorange.SetActive(false);
			mainCamyellow.SetActive(false);
			mainCamblue.SetActive(false);
			mainCam_mclaren.SetActive(true);
		}
		else if(PlayerPrefs.GetString("yellowCarControl")=="True")
		{
			control3.SetActive(true);
			mainCamyellow.SetActive(true);
			control1.SetActive(false);
			control2.SetActive(false);
			control4.SetActive(false);
			mainCamorange.SetActive(false);
			mainCamblue.SetActive(false);
			mainCam_mclaren.SetActive(false);
		}
		else if(PlayerPrefs.GetString("whiteCarControl")=="True")
		{
			// The white car reuses the orange car's control1 and camera; only the body material
			// differs.
			player_bodyColorWhite.renderer.material=whiteColor_Player;
			control1.SetActive(true);
			mainCamorange.SetActive(true);
			mainCamblue.SetActive(false);
			mainCamyellow.SetActive(false);
			mainCam_mclaren.SetActive(false);
			control2.SetActive(false);
			control3.SetActive(false);
			control4.SetActive(false);
		}
		showOnce = true;
		// Static handle to the most recently awakened instance.
		selfInstance = this;


		manager = AdsManager.SharedObject();
	}
	public static int waypointtrig=0;
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Static fields keep their values across scene loads, so the counter is reset each race.
		waypointtrig=0;
		InitialAngle = 150;
		// The player must carry the "playerControl" tag; every later lookup below and each Update
		// dereference it.
		player = GameObject.FindGameObjectWithTag ("playerControl");
		orangeColor = new Color(0.88f, 0.51f, 0.05f, 0.3f);
		greyColor = new Color (.5f,.5f,.5f,.5f);
		tintTexture = new Texture2D(1, 1);
		playerScript = player.GetComponent<frictionEffect> ();
		m_Style.fontSize = (int)(Screen.width * 0.02f);
		wrongway_Style.fontSize=(int)(Screen.width*0.04f);
		boostRect = new Rect(Screen.width * 0.85f, Screen.height * 0.01f, Screen.width * 0.1f,Screen.width * 0.09f);
		gamestart = levelCleared =levelFailed = false;
		raceFinished = isPause = false;
		// Start signal sequence: onLights1 at 0.99 s, onLights2 0.5 s later, onLights3 0.5 s
		// later, onLights4 0.15 s later, then StartRace 0.5 s later. The race therefore starts
		// 2.64 s after Start in scaled time.
		trafficLights[0].SetActive (true);
		trafficLights[1].SetActive (true);
		Invoke("onLights1",0.99f);

		carAudio=player.transform.FindChild("Audio").gameObject;

		carcontrol_Script = player.GetComponent<CarControl>();
		camcontrol=Camera.main.GetComponent<CameraControl>();
		camfollow = MapCamera.GetComponent<SmoothFollowCSharp> ();
		carmain_Script=GameObject.Find("Main").GetComponent<CarMain>();

        shakeCam=Camera.main.GetComponent<shakerJS>();
        
        cash = PlayerPrefs.GetInt("cashEarned");
        // Any value other than "False", including an unset key, is stored back as "True" and full
        // volume is restored.
        if (PlayerPrefs.GetString("SoundOn")=="False")
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
            AudioListener.volume = 1;
        }
        this.gameObject.transform.parent = Camera.main.transform;

		manager.HideBanner ();

	}
	
	void Update()
	{
		gamepadConnected = Input.GetJoystickNames().Length > 0;
		// isPause flips on every Escape press, but pause or resume runs only while the race is
		// still in progress.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			isPause=!isPause;
			if(isPause && !levelCleared && !levelFailed && !playerScript.lapFinished)
			{
				pause();
			}else if(!levelCleared && !levelFailed && !playerScript.lapFinished)
			{
				resume();
			}
		}
		// Once the lap is finished, the position is frozen into playerPosition. The early return
		// also stops the boost input, HUD text and speed updates below.
		if(playerScript.lapFinished==true)
		{
			playerPosition=position;
			return;
		}else if(AI_Script.triggercrossed || AI_Script1.triggercrossed){return;}else{
		// The count starts at 1 and rises by one for each opponent ahead. An opponent is ahead if
		// it has more checkpoints, or the same number with the player behind it. Example: player
		// at 7, allCars[0] at 8, allCars[1] at 7 with the player behind, the rest lower → 3.
		position=1;
		if(playerScript.checkPoint !=allCars[0].checkPoint)
		{
			if (playerScript.checkPoint < allCars[0].checkPoint) {
				position= position+1;
			}
		}
		else if(playerScript.checkPoint ==allCars[0].checkPoint)
		{
			// The player's position is expressed in that car's local frame; a negative z puts the
			// player behind it along its forward axis.
			Vector3 relativePoint = carObjects[0].transform.InverseTransformPoint(player.transform.position);
			if (relativePoint.z < 0.0)
			{
				position = position+1;
			}
		}
		
		if(playerScript.checkPoint !=allCars[1].checkPoint)
		{
			if (playerScript.checkPoint < allCars[1].checkPoint) {
				position=position+1;
			}
		}
		else if(playerScript.checkPoint ==allCars[1].checkPoint)
		{
			Vector3 relativePoint = carObjects[3].transform.InverseTransformPoint(player.transform.position);
			if (relativePoint.z < 0.0)
			{
				position = position+1;
			}
		}
			
			
		if(playerScript.checkPoint !=allCars[2].checkPoint)
		{
			if (playerScript.checkPoint < allCars[2].checkPoint) {
				position=position+1;
			}
		}
		else if(playerScript.checkPoint ==allCars[2].checkPoint)
		{
			Vector3 relativePoint = carObjects[4].transform.InverseTransformPoint(player.transform.position);
			if (relativePoint.z < 0.0)
			{
				position = position+1;
			}
		}
			
		if(playerScript.checkPoint !=allCars2[0].checkPoint)
		{
			if (playerScript.checkPoint < allCars2[0].checkPoint) {
				position=position+1;
			}
		}
		else if(playerScript.checkPoint ==allCars2[0].checkPoint)
		{
			Vector3 relativePoint = carObjects[1].transform.InverseTransformPoint(player.transform.position);
			if (relativePoint.z < 0.0)
			{
				position = position+1;
			}
		}
			
		if(playerScript.checkPoint !=allCars2[1].checkPoint)
		{
			if (playerScript.checkPoint < allCars2[1].checkPoint) {
				position=position+1;
			}
		}else if(playerScript.checkPoint ==allCars2[1].checkPoint)
		{
			Vector3 relativePoint = carObjects[2].transform.InverseTransformPoint(player.transform.position);
			if (relativePoint.z < 0.0)
			{
				position = position+1;
			}
		}
	}
		
		//use for Test in Windows Env
		if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the editor, a right click boosts whatever the pause or race state.
            if (Input.GetMouseButtonDown(1) && !CarControl.groundhit)
            {
                // switchCounter cycles through 0–3: from 3 it goes to 4 and wraps to 0. Each
                // accepted press also sets carBoost, and presses are ignored while groundhit is
                // true.
                CarControl.switchCounter++;
                if (CarControl.switchCounter > 3)
                {
                    CarControl.switchCounter = 0;
                }
                CarControl.carBoost = true;
            }
        }
        else if (!isPause && !levelFailed && !levelCleared && !playerScript.lapFinished)
        {
            // Outside the editor, boost is read only while racing. The tapControl preference is
            // checked before GamepadControl.
            if (PlayerPrefs.GetString("tapControl") == "True")
            {
                // Every touch is checked, so two fingers beginning inside boostRect in the same
                // frame advance switchCounter twice.
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    if (boostRect.Contains(touch.position))
                    {
                        if (Input.GetTouch(i).phase == TouchPhase.Began && !CarControl.groundhit)
                        {
                            CarControl.switchCounter++;
                            if (CarControl.switchCounter > 3)
                            {
                                CarControl.switchCounter = 0;
                            }
                            CarControl.carBoost = true;
                        }
                    }
                }
            }
            else if (PlayerPrefs.GetString("GamepadControl") == "True")
            {
                // Like the tap path, which reacts only on TouchPhase.Began, a held button advances
                // switchCounter once per press.
                if (Input.GetButtonDown("joystick button 0") && !CarControl.groundhit)
                {
                    CarControl.switchCounter++;
                    if (CarControl.switchCounter > 3)
                    {
                        CarControl.switchCounter = 0;
                    }
                    CarControl.carBoost = true;
                }
            }
        }

		// Distance is rounded to whole metres and given an "m" suffix; the left and right HUD
		// copies show the same text.
		distance_left.text =Mathf.Round(carcontrol_Script.distanceTravelled).ToString();
		distance_left.text =distance_left.text+"m";
		distance_right.text=distance_left.text;
		playerpos_right.text=position.ToString();
		playerpos_left.text=playerpos_right.text;

		// Velocity is projected onto the car's forward and right axes, so vertical motion from
		// jumps or falls is left out of the speed.
		Vector2 floorVel;
		floorVel.x = Vector3.Dot (player.rigidbody.velocity, player.transform.forward);
		floorVel.y = Vector3.Dot (player.rigidbody.velocity, player.transform.right);

		// Planar speed is scaled by 3.7; for example, 10 forward and 0 sideways shows as 37.
		carSpeed = floorVel.magnitude*3.7f;

		carspeed_mph_right.text=Mathf.RoundToInt(carSpeed).ToString();
		carspeed_mph_left.text=Mathf.RoundToInt(carSpeed).ToString();

	}
	/// <summary>
	/// Guards levelDialogue so the result is decided once per scene; Awake clears it.
	/// </summary>
	private bool once;
	private CarControl carcontrol_Script;
	void OnGUI(){
		// Nitro draws a 30%-alpha orange wash over the screen.
		if (CarControl.nitroboost) {
			currentBlendColor = orangeColor;
			GUI.color = currentBlendColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tintTexture);
		}
		// GUI.color returns to white only when neither overlay is active. If nitro and wreck are
		// both set, the grey wash is drawn on top of the orange.
		if (!CarControl.nitroboost&&!playerScript.wreck)
			{
				GUI.color = Color.white;
			}
		
		if (playerScript.wreck)
		{
			currentBlendColor = greyColor;
			GUI.color = currentBlendColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tintTexture);
		}

		// Game-over rule for mission 5: after the lap, health at or below 99 fails the race.
		// GameOver sets levelFailed, so this fires only once.
		if(carcontrol_Script.currentHealth <=99f && PlayerPrefs.GetInt("Mission")==5 && playerScript.lapFinished==true && !levelFailed)
		{
			print("Game Over");
			GameOver();
		}
	}
	
	public void switchCameras(){
		// Sets the static shake flag that resume later clears, then advances the camera.
		shakerJS.ispause = true;
			camcontrol.Next();

	}

	public void ResetButton()
	{
		carmain_Script.Reset();
	}
	
	public void pause(){
		
		// A near-zero scale rather than zero, so scaled time, Invoke timers and physics still
		// creep forward.
		Time.timeScale = 0.0001f;
		isPause = true;
		camfollow.ispause = true;
		shakerJS.ispause = true;
		gamePlayPanel.SetActive (false);
		pausePanel.SetActive (true);
		// isPause is already true here, so ShowGameStats also fills the pause-specific stats
		// panel.
		ShowGameStats ();
		AudioListener.volume=0;
		CarMain.stopContols=true;
		pauseCam.transform.parent = Camera.main.transform;
		pauseCam.SetActive(true);
		manager.ShowBanner ();
		manager.showUnityHeyzap ();
	}
	
	public void resume(){
		Time.timeScale = 1f;
		
		isPause = false;
		pauseCam.SetActive(false);
		camfollow.ispause = false;
		CarMain.stopContols=false;

		gamePlayPanel.SetActive (true);
		pausePanel.SetActive (false);
		shakerJS.ispause = false;
		gamestats.SetActive (false);
		gamestats_singlepause.SetActive (false);
		
		// bgMusic restarts whether MusicOn is "True" or "False"; only "True" also restores the
		// volume.
		if (PlayerPrefs.GetString ("MusicOn") == "True")
		{
			bgMusic.audio.Play ();
			AudioListener.volume = 1;
		}

		if(PlayerPrefs.GetString ("MusicOn") == "False")
		{
			bgMusic.audio.Play ();
		}

		// The SoundOn check normalizes the key again. If both SoundOn and MusicOn are "False", the
		// volume stays at the 0 set by pause.
		if (PlayerPrefs.GetString ("SoundOn")=="False")
		{
			PlayerPrefs.SetString ("SoundOn", "False");
			PlayerPrefs.Save ();
		}
		else
		{
			PlayerPrefs.SetString ("SoundOn", "True");
			PlayerPrefs.Save ();
			AudioListener.volume = 1;
		}
		if (PlayerPrefs.GetString ("SoundOn") == "True")
		{
			carAudio.SetActive (true);
		}else {
			carAudio.SetActive (false);
		}
		manager.HideBanner ();
	}
	
	
	public void Restart(){
		// Writes back the mission read in Awake. Any advance made by levelDialogue during this
		// race is undone, and the same mission reloads.
		PlayerPrefs.SetInt ("Mission", levelno);
		PlayerPrefs.Save ();
		Application.LoadLevel (Application.loadedLevelName);
		manager.HideBanner ();
	}
	
	public void MainMenu(){
			// Loads the "CarSelection" scene.
			Application.LoadLevel ("CarSelection");
		manager.HideBanner ();
	}
	public void LoadNextLevel()
	{
			// Reloads the current scene; Awake then reads whatever "Mission" levelDialogue stored.
			Application.LoadLevel (Application.loadedLevelName);

	}
	
	void onLights1()
	{
		// Lights redLights in pairs (0–1, then 2–3, then 4–5), so the array needs at least six
		// entries.
		redLights [0].SetActive (true);
		redLights [1].SetActive (true);
		Invoke ("onLights2", 0.5f);
	}
	
	void onLights2()
	{
		redLights [2].SetActive (true);
		redLights [3].SetActive (true);
		Invoke ("onLights3", 0.5f);
	}
	void onLights3()
	{
		redLights [4].SetActive (true);
		redLights [5].SetActive (true);
		Invoke ("onLights4", 0.15f);
	}
	void onLights4()
	{	
		for (int i=0; i<redLights.Length; i++) {
			// Every red light's sprite becomes greenLight just before the race starts.
			redLights[i].GetComponent<Image>().sprite=greenLight;
		}
		Invoke ("StartRace", 0.5f);
	}
	void StartRace()
	{
		gamestart = true;
		if (PlayerPrefs.GetString ("SoundOn") == "True")
		{
			carAudio.SetActive (true);
		}else {
			carAudio.SetActive (false);
		}
		gamePlayPanel.SetActive (true);
		if (PlayerPrefs.GetString ("tiltControl") == "True")
		{
			player.rigidbody.constraints = ~RigidbodyConstraints.FreezeAll;
		}
		player.GetComponent<CarControl>().enabled = true;


		// AIScript and AIScript1 are indexed alongside OpponentCars and OpponentCars2, so each
		// needs at least as many entries.
		for (int i=0; i<OpponentCars.Length; i++) {
			AIScript[i].enabled=true;
			OpponentCars[i].rigidbody.constraints = RigidbodyConstraints.None;
		}
		for (int i=0; i<OpponentCars2.Length; i++) {
			AIScript1[i].enabled=true;
			OpponentCars2[i].rigidbody.constraints = RigidbodyConstraints.None;
		}

		trafficLights [0].animation.Play ("signallightsUp",PlayMode.StopAll);
		trafficLights [1].animation.Play ("signallightsUp1",PlayMode.StopAll);

		// Health bars appear from mission 5 onward.
		if (levelno>=5)
		{
			healthBarbg.SetActive(true);
			healthBarfg.SetActive(true);
			healthBarbg_left.SetActive(true);
			healthBarfg_left.SetActive(true);
		}
		CancelInvoke("StartRace");
	}
	public static int cash;
	public GameObject healthBarfg;
	public GameObject healthBarbg;
	public GameObject healthBarfg_left;
	public GameObject healthBarbg_left;
	public GameObject cashEffect;
	void CashEffect()
	{
		print (playerPosition);
		gamePlayPanel.SetActive(false);
		cashEffect.SetActive(true);
		// cashfalse hides the effect after 5 s of scaled time.
		Invoke("cashfalse",5);
		// Reward by place: 1st +10000, 2nd +8000, 3rd +6000, 4th +4000, 5th +2000, any other place
		// nothing. Cash, loaded in Start, is saved at once.
		if (playerPosition == 5)
		{
			cash = cash+2000;
		}else if(playerPosition == 4)
		{
			cash = cash+4000;
		}else if(playerPosition == 3)
		{
			cash = cash+6000;
		}else if(playerPosition == 2)
		{
			cash = cash+8000;
		}else if(playerPosition == 1)
		{
			cash = cash+10000;
		}
		PlayerPrefs.SetInt("cashEarned",cash);
		PlayerPrefs.Save ();
		print (cash);
		levelCleared=true;
		CarMain.stopContols=true;
	}
	void cashfalse()
	{
		cashEffect.SetActive(false);
	}

	
	public void showdailgueNow()
	{
		// Shows the clear panel or the fail panel according to the flags; if neither flag is set,
		// only the stats appear.
		if(levelCleared)
		{	
			levelClearPanel.SetActive(true);
		}
		else if (levelFailed)
		{	
			levelFailPanel.SetActive(true);
		}
		ShowGameStats ();
		print ("m here");
		// Invoke runs on scaled time, so "AdScene" loads only while timeScale is above zero.
		Invoke ("loadLevelAgain",.5f);
	}
	public void loadLevelAgain()
	{
		print ("m loading");
		Application.LoadLevel ("AdScene");
	}
	
	
	public void LevelFail()
	{
		print ("m fail");
		// Same reward table as CashEffect, so a failed race can still pay. For example, 5th place
		// in mission 2 fails but earns +2000. "Mission" is not advanced here.
		if (playerPosition == 5)
		{
			cash = cash+2000;
		}else if(playerPosition == 4)
		{
			cash = cash+4000;
		}else if(playerPosition == 3)
		{
			cash = cash+6000;
		}else if(playerPosition == 2)
		{
			cash = cash+8000;
		}else if(playerPosition == 1)
		{
			cash = cash+10000;
		}
		PlayerPrefs.SetInt("cashEarned",cash);
		PlayerPrefs.Save ();
		gamePlayPanel.SetActive(false);
		levelFailed=true;
		CarMain.stopContols=true;
	}
	/// <summary>
	/// Time scale 0 freezes the scene; Invoke runs on scaled time and would never fire, so
	/// loadLevelAgain waits on real time.
	/// </summary>
	private void GameOver()
	{
		// Zero time scale stops the scene completely, unlike the near-zero scale used by pause.
		Time.timeScale=0;
		AudioListener.volume = 0;
		
		levelFailPanel.SetActive(true);
		gamePlayPanel.SetActive(false);
		playerposText.transform.FindChild("pos").GetComponent<Text>().text=position.ToString();
		playerposText.SetActive(true);
		ShowGameStats ();
		levelFailed=true;
		CarMain.stopContols=true;
		StartCoroutine(loadLevelAgainRealtime(1f));
	}
	IEnumerator loadLevelAgainRealtime(float delay)
	{
		// Coroutines resumed by yield return null still run each frame at time scale 0. The loop
		// therefore waits delay seconds of real time, e.g. 1 s.
		float end = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < end)
			yield return null;
		loadLevelAgain();
	}
	private void ShowGameStats()
	{
		// The pause panel is filled only while paused; the main stats panel is always filled. All
		// values are copied from the HUD Text fields, so they show the last updated frame.
		if (!isPause)
		{
			gamestats.SetActive (true);
		}else 
		{
			gamestats_singlepause.SetActive (true);
			playerposStat_pause.text = playerpos_right.text;
			CashStat_pause.text = "$" + cash.ToString ();
			distanceStat_pause.text =distance_left.text;
			NitroStat_pause.text=frictionEffect.nitoCount.ToString();
		}
		playerposStat.text = playerpos_right.text;
		playerposStat_left.text = playerposStat.text;
		CashStat.text = "$" + cash.ToString ();
		distanceStat.text =distance_left.text;
		distanceStat_left.text=distanceStat.text;
		NitroStat.text=frictionEffect.nitoCount.ToString();
		NitroStat_left.text=NitroStat.text;
	}
	public Text playerpos_right;
	public Text distance_right;
	public Text distance_left;
	public Text playerpos_left;
	public Text playerposStat;
	public Text distanceStat;
	public Text NitroStat;
	public Text CashStat;
	public Text playerposStat_left;
	public Text distanceStat_left;
	public Text NitroStat_left;
	public Text playerposStat_pause;
	public Text CashStat_pause;
	public Text distanceStat_pause;
	public Text NitroStat_pause;
	public Text carspeed_mph_right;
	public Text carspeed_mph_left;
	public void levelDialogue()
	{
		// Clear thresholds by mission: 1 needs a top-5 finish, 2 a top-4, 3 a top-3, and 4 a
		// top-2. Example: mission 3 in 3rd place earns +6000, "Mission" becomes 4 and
		// "Level3Clear" becomes "True".
		if (!once)
		{
			playerPosition=position;
		carAudio.SetActive (false);
		playerposText.transform.FindChild("pos").GetComponent<Text>().text=position.ToString();
		playerposText.SetActive(true);
		print (playerPosition);
		// For missions other than 1–4 no result is chosen here; once is still set, so later calls
		// do nothing.
		if (PlayerPrefs.GetInt("Mission") == 1)
		{
			if(playerPosition <= 5)
			{
				CashEffect();
				PlayerPrefs.SetInt("Mission", 2);
				PlayerPrefs.Save();
				PlayerPrefs.SetString("Level1Clear","True");
				PlayerPrefs.Save();
			}else if (playerPosition > 5 )
			{
				LevelFail();
			}
		}else if (PlayerPrefs.GetInt("Mission") == 2)
		{
			if(playerPosition <= 4)
			{
				CashEffect();
				PlayerPrefs.SetInt("Mission", 3);
				PlayerPrefs.Save();
				PlayerPrefs.SetString("Level2Clear","True");
				PlayerPrefs.Save();
			}else if (playerPosition > 4 )
			{
				LevelFail();
			}
		}else if (PlayerPrefs.GetInt("Mission") == 3)
		{
			if(playerPosition <= 3)
			{
				CashEffect();
				PlayerPrefs.SetInt("Mission", 4);
				PlayerPrefs.Save();
				PlayerPrefs.SetString("Level3Clear","True");
				PlayerPrefs.Save();
			}else if (playerPosition > 3 )
			{
				LevelFail();
			}
		}else if (PlayerPrefs.GetInt("Mission") == 4)
		{
			if(playerPosition <= 2)
			{
				CashEffect();
				PlayerPrefs.SetInt("Mission", 5);
				PlayerPrefs.Save();
				PlayerPrefs.SetString("Level4Clear","True");
				PlayerPrefs.Save();
			}else if (playerPosition > 2 )
			{
				LevelFail();
			}
		}

		once = true;
		}
	}
}
