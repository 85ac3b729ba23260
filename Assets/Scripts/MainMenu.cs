/*
 * Main menu controller: on Awake it shows a banner ad, and on Start it loads saved sound and music
 * settings from PlayerPrefs, updates the toggle visuals and starts a blinking mail button. Each
 * frame Update refreshes the cash label, routes Escape or joystick button 11 to whichever overlay
 * is open, swaps the quit and menu panels to match isQuit, and writes the control-scheme prefs
 * from joystick detection. The public methods are UI button handlers that play a click only while
 * "SoundOn" is "True". The play path runs showSplashftn, then showAdCoroutine, then LoadALevel,
 * while Update fills the progress bar from async.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour {
    bool isMenu=true;
    public GameObject menuPanel;
    public GameObject quitPanel;
    public GameObject AdPanel;
	public GameObject progress_bar;
	public GameObject musicOffbtn;
	public GameObject musicOnbtn;
	public GameObject soundOffbtn;
	public GameObject soundOnbtn;
	public GameObject cashStorePanel;
	public GameObject settingPanel;
	public Transform socialMediaParent;
	
	int progresspercen=0;
    bool isShop;
	bool isQuit;
	bool isSetting;
	bool isAd;
	public UnityEngine.UI.Image progressbar;
	public UnityEngine.UI.Text progress;
	/// <summary>
	/// Static so other scripts can read it; Update sets it each frame from whether any joystick
	/// name is reported.
	/// </summary>
	public static bool gamepadConnected = false;
	/// <summary>
	/// Stays null until LoadALevel starts the scene load; Update fills the progress bar only after
	/// that.
	/// </summary>
	private AsyncOperation async = null;
	string levelName; 
	public AudioClip buttonClick;
	bool loading;
	public Text scoreText;
	
	public UnityEngine.UI.Image tapbtn;
	public UnityEngine.UI.Image tiltbtn;
	public Sprite tappressed, tapunpressed, tiltpressed, tiltunpressed;
	
	private Image tap_sprite,tilt_sprite;
	public GameObject mail_btn_click;
	public GameObject mail_button_simple;
	
	bool hasGamepad = false; 
	
	/// <summary>
	/// Points at the most recently awakened menu, so other scripts can reach it without a lookup.
	/// </summary>
	public static MainMenu selfInstance; 
	
	public GameObject splashScreen;
	
	AdsManager manager;
	bool showad;
	public Text gamepad_status;
	bool cashStore;
	
	void Awake()
	{
		selfInstance = this;
		
		showad = false;
		manager = AdsManager.SharedObject();
        manager.ShowBanner();
		
		
		manager.HideAdmobInterstitial();
	}
	
	
	
	
	// Use this for initialization
	void Start() 
	{
		// Cash is stored as an int under "cashEarned"; a missing key gives 0, so the label reads
		// "$0".
		scoreText.text = "$"+PlayerPrefs.GetInt("cashEarned");
        Time.timeScale = 1.0f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		isMenu = true;
		isShop=false;
		isQuit = isSetting = isAd = false;
		loading = false;
		levelName = "CarSelection";
		
		// Any value other than "False", including a missing key, counts as on and is saved back as
		// "True", so the key always exists after Start.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{			
			PlayerPrefs.SetString("SoundOn", "False");			
			PlayerPrefs.Save();
			// Child 0 of the on button is an overlay that is active while the setting is off.
			soundOnbtn.transform.GetChild(0).gameObject.SetActive(true);					
		}
		else
		{			
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
			soundOnbtn.transform.GetChild(0).gameObject.SetActive(false);
			AudioListener.volume=1.0f; 
		}
		
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{

			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
			AudioListener.volume=1.0f; 

		}
		
		// Runs after the normalisation above, so exactly one of these two checks matches.
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{			
			musicOnbtn.transform.GetChild(0).gameObject.SetActive(false);
			audio.Play();			
		}					
				
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			musicOnbtn.transform.GetChild(0).gameObject.SetActive(true);
			audio.Stop();		
		}

		tap_sprite = tapbtn.GetComponent<Image>();
		tilt_sprite = tiltbtn.GetComponent<Image>();
		// Starts an endless loop where each half re-schedules the other after 1.5 s, so the mail
		// button blinks with a 3 s period.
		changeMail_texture();
	}
	
	public void cashStoreFtn()
    {
        cashStorePanel.SetActive(true);
		cashStore=true;
    }
	
	 public void closeCashStoreFtn()
    {
       cashStorePanel.SetActive(false);
		cashStore=false;
    }
	
	void changeMail_texture()
	{
		print("m in");
		mail_btn_click.SetActive(true);	
		mail_button_simple.SetActive(false);
		Invoke("changeMail_texture2",1.5f);
	}
	
	void changeMail_texture2()
	{
		print("m here");
		mail_btn_click.SetActive(false);	
		mail_button_simple.SetActive(true);
		Invoke("changeMail_texture",1.5f);
	}
	
	
		
	
	void Update() 
	{
		
		// Refreshed every frame so cash earned elsewhere appears without reopening the menu.
		scoreText.text = "$"+PlayerPrefs.GetInt("cashEarned");
		
		
		if(Input.GetKeyDown (KeyCode.Escape) || Input.GetButtonDown("joystick button 11")) 
		{
			// Escape toggles the quit prompt only when no overlay is open; otherwise it closes one
			// overlay, checking the cash store first, then settings, then the ad panel.
			if(cashStore==false && isSetting==false && isAd==false)
			{
				isQuit = !isQuit;
				if(isQuit==true)
				{
					// The ad is requested only when the quit prompt opens, not when Escape closes
					// it.
					showad = true;
					
				    if(showad)
	 				{
						
		 			    print("quitad");
						manager.showunityOrApplovin();
		 			    showad = false;
	 				}
				}
				
			}
			else if(cashStore==true)
			{
				closeCashStoreFtn();
			}
			else if(isSetting==true)
			{
				closesettingPanelFtn();
			}
			else if(isAd==true)
			{
				closeAdPanelFtn();
			}
		}
		
		if (async != null)
		{
			// The load progress ranges from 0 to 1, which matches the Image fillAmount range
			// directly.
			progressbar.fillAmount = async.progress;
		}
		
		if(isQuit == true)
		{
			quitPanel.SetActive(true);
			menuPanel.SetActive(false);
		}
		else if(isSetting==false && isQuit == false)
		{
			quitPanel.SetActive(false);
			menuPanel.SetActive(true);
		}
		
		// One or more reported joysticks switch the saved scheme to gamepad, and none switches it
		// to tilt.
		gamepadConnected = Input.GetJoystickNames().Length>0;
		if(Input.GetJoystickNames().Length>0)
		{
			PlayerPrefs.SetString("GamepadControl", "True");
			PlayerPrefs.SetString("tiltControl", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("GamepadControl", "False");
			PlayerPrefs.SetString("tiltControl", "True");
			PlayerPrefs.Save();
		}
	}
	
	
	public void closeAdPanelFtn()
	{
		isAd=false;
		AdPanel.SetActive(false);
	}
	
	public void setting()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
			
		isSetting=true;
		settingPanel.SetActive(true);
		menuPanel.SetActive(false);
	}
	
	public void closesettingPanelFtn()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,0.8f);	
		}
			
		isSetting=false;
		settingPanel.SetActive(false);
		menuPanel.SetActive(true);
	}
	
	public void facebook()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
		 audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	public void mail_btn()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
		 audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		// The ad panel's open state is tracked in isAd so that Escape can close it.
		isAd = true;
		AdPanel.SetActive(true);
		
	}
	

	public void download()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app1");
	}
	
	public void moreGames()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
		 audio.PlayOneShot(buttonClick,2.0f);	
		}
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");		
	}
	
	public void Share()
	{
		SocialNetworks.ShareURL("Real Turbo Racing VR", "https://play.google.com/store/apps/details?id=com.example.app2");
		
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
		 audio.PlayOneShot(buttonClick,2.0f);	
		}
	}
	
	public void musicOn()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		// Acts only when music is currently off, so repeated presses do not restart the track.
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			musicOnbtn.SetActive(true);
			musicOffbtn.SetActive(false);
			audio.Play();
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();	
		}
	}
	
	public void musicOff()
	{
		print("m clicked");
		
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			musicOffbtn.SetActive(true);
			musicOnbtn.SetActive(false);
			audio.Stop();
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();	
		}
	}
	
	public void soundOn()
	{
		
		
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			
			soundOnbtn.SetActive(true);
			soundOffbtn.SetActive(false);
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();	
			
			// This always matches because the key was just set, so the click plays right after
			// sound is turned on.
			if(PlayerPrefs.GetString("SoundOn")=="True")
			{
				audio.PlayOneShot(buttonClick,2.0f);	
			}	
		}
	}
	
	/// <summary>
	/// No click plays here because sound is being turned off.
	/// </summary>
	public void soundOff()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			soundOffbtn.SetActive(true);
			soundOnbtn.SetActive(false);
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();	
		}	
	}
	
	public void tapControl()
	{
		
		// Tap control cannot be chosen while the gamepad scheme is saved.
		if(PlayerPrefs.GetString("GamepadControl")=="True")
		{
			return;
		}
		
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		PlayerPrefs.SetString("tapControl", "True");
		PlayerPrefs.SetString("tiltControl", "False");
		
		PlayerPrefs.Save();	
	}
	
	
	public void tiltControl()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
			{
				audio.PlayOneShot(buttonClick,2.0f);	
			}
		PlayerPrefs.SetString("tiltControl", "True");
		PlayerPrefs.SetString("GamepadControl", "False");
		
		PlayerPrefs.Save();	
		print("tiltcontrol : "+PlayerPrefs.GetString("tiltControl"));
		print("gamepadcontrol : "+PlayerPrefs.GetString("GamepadControl"));
	}
	
	
	public void gamepadControlFtn()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		PlayerPrefs.SetString("tiltControl", "False");
		
		PlayerPrefs.SetString("GamepadControl", "True");
		
		PlayerPrefs.Save();	
		
		print("gamepadcontrol : "+PlayerPrefs.GetString("GamepadControl"));
		print("tiltcontrol : "+PlayerPrefs.GetString("tiltControl"));
	}
	
	public void showSplashftn()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		splashScreen.SetActive(true);
		
		progress_bar.SetActive(true);
		// Started by name. The splash and progress bar stay visible during the ad delay and the
		// scene load that follow.
		StartCoroutine("showAdCoroutine");
	}
	
	/// <summary>
	/// Waits 5 s, shows the interstitial, waits 1 s more, then starts loading the car selection
	/// scene.
	/// </summary>
	public IEnumerator showAdCoroutine()
	{
		yield return new WaitForSeconds(5f);
		manager.ShowAdmobInterstitial();
		yield return new WaitForSeconds(1f);
		
		LoadcarSelect();
	}
	
	void LoadcarSelect()     
    {    	
		StartCoroutine(LoadALevel("CarSelection")); 
    }
	
	IEnumerator LoadALevel(string levelName)
	{
		// Assigning async is what lets Update start driving the progress bar.
		async = Application.LoadLevelAsync(levelName);
       
		yield return async;
	}
	
	
	public void yesquit()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		Application.Quit();
	}
	
	public void noquit()
	{
		isQuit=false;
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
	}
	
	public void musicftn()
	{
		print("m clicked");
		
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		
		// Flips the saved music flag. For example, "True" becomes "False": the overlay is shown,
		// the track stops and the change is saved.
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			musicOnbtn.transform.GetChild(0).gameObject.SetActive(false);
			audio.Play();
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();	
		}
		else if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			musicOnbtn.transform.GetChild(0).gameObject.SetActive(true);
			audio.Stop();
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();	
		}
	}
	
	public void soundftn()
	{
		
		print("sound ftn");
		
		// When sound is turned on, the flag is saved first so the confirming click can play;
		// turning it off plays no click.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			
			soundOnbtn.transform.GetChild(0).gameObject.SetActive(false);
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();	
			
			if(PlayerPrefs.GetString("SoundOn")=="True")
			{
				audio.PlayOneShot(buttonClick,2.0f);	
			}	
		}
		else if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			soundOnbtn.transform.GetChild(0).gameObject.SetActive(true);
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();	
		}
		
	}
	
	
	public void vrPolicePursuitFunx()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app3");		
	}
	
	public void RealTurboNonVrFunx()
	{
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.PlayOneShot(buttonClick,2.0f);	
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app4");		
	}
}
