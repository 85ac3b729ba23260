/*
 * Runs the pre-race camera flythrough and lets the player skip it. Awake turns on the car rig
 * chosen through PlayerPrefs flags, freezes its rigidbody, finds the player and caches the
 * opponents' AI components. Start picks the clip set by the loaded scene's name and schedules the
 * fader and the stop of the first clip. playCamera2, 4 and 5 play later clips and then turn the
 * fader on after a short delay. Holding Space calls skipDemo, which sets the shared skip flags,
 * shows the race GUI and pickups, and shuts this camera object down.
 */
using UnityEngine;

[System.Serializable]
public class cameraAnimate : MonoBehaviour
{
    public GameObject fader;
    public GameObject mainCam;
    /// <summary>
    /// Static, so it keeps its value across scene loads; Awake resets it so each race starts
    /// unskipped.
    /// </summary>
    [System.NonSerialized]
    public static bool skip;
    public GameObject control1;
    public GameObject control2;
    public GameObject control3;
    public GameObject control4;
    public GameObject mainCamorange;
    public GameObject mainCamblue;
    public GameObject mainCamyellow;
    public GameObject gui;
    private Transform player;
    public GameObject[] OpponentCars;
    public GameObject[] OpponentCars2;
    public AI_Script[] AIScript;
    public AI_Script1[] AIScript1;
    public GameObject pickups;
    public GameObject skipbtn;
    public AdsManager manager;

    public virtual void Awake()
    {
        skip = false;
        Time.timeScale = 1;
        // Flags are checked in the order orange, blue, mclaren, yellow, and the first one equal to
        // "True" wins. If none matches, every rig keeps its scene state. The frozen Rigidbody sits
        // on child 1 for control1 and control2, on the root for control4, and on child 0 for
        // control3.
        if (PlayerPrefs.GetString("orangeCarControl") == "True")  
        {
  		    control1.SetActive(true);  
              control1.transform.GetChild(1).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		    control2.SetActive(false);
		    control3.SetActive(false);
		    control4.SetActive(false);
        }
        else if (PlayerPrefs.GetString("blueCarControl") == "True")
        {
		    control2.SetActive(true);         
              control2.transform.GetChild(1).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		    control1.SetActive(false);
		    control3.SetActive(false);
		    control4.SetActive(false);
        }
        else if (PlayerPrefs.GetString("mclarenCarControl") == "True")
        {
            control4.SetActive(true);
            control4.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            control1.SetActive(false);
            control2.SetActive(false);
            control3.SetActive(false);

        }
        else if (PlayerPrefs.GetString("yellowCarControl") == "True")
        {
            control3.SetActive(true);
            control3.transform.GetChild(0).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            control1.SetActive(false);
            control2.SetActive(false);
            control4.SetActive(false);
        }
        // Runs after the rig is activated because FindGameObjectWithTag returns only active
        // objects.
        player = GameObject.FindGameObjectWithTag("playerControl").transform;
        // AIScript and AIScript1 are filled by index, so each must be at least as long as its car
        // array.
        for (var i = 0; i < OpponentCars.Length; i++)
            AIScript[i] = OpponentCars[i].GetComponent<AI_Script>();
        for (var j = 0; j < OpponentCars2.Length; j++)
            AIScript1[j] = OpponentCars2[j].GetComponent<AI_Script1>();
          manager = AdsManager.SharedObject();
    }

    public virtual void Start()
    {
        // A speed of 0.5 doubles a clip's playing time, so a 4 s clip lasts 8 s.
        if (Application.loadedLevelName == "Track1")
        {
              transform.animation["camera3"].speed = 1.0f;
              transform.animation["camera4"].speed = 0.5f;
              transform.animation["camera5"].speed = 0.5f;
              animation.Play("cameraAnim_mine1", PlayMode.StopAll);
          }
        else if (Application.loadedLevelName == "Track2")
        {
               transform.animation["track2CamAnim1"].speed = 0.5f;
                transform.animation["track2CamAnim2"].speed = 0.5f;
                transform.animation["track2CamAnim3"].speed = 0.8f;
                animation.Play("track2CamAnim1", PlayMode.StopAll);
        }
        else if (Application.loadedLevelName == "Track3")
        {
            transform.animation["track3CamAnim1"].speed = 0.5f;
            transform.animation["track3CamAnim2"].speed = 0.4f;
            transform.animation["track3CamAnim3"].speed = 0.6f;
            animation.Play("track3CamAnim1", PlayMode.StopAll);
        }
        // These delays are fixed, not tied to clip lengths: the fader comes on at 1 s and the
        // first clip stops at 5 s.
        Invoke("turnShaderOn", 1);
        Invoke("firstAnimCompleted", 5);   
        manager.HideBanner();
    }

    public virtual void firstAnimCompleted()
    {
        if (Application.loadedLevelName == "Track1")
            animation.Stop("camera3");
        else if (Application.loadedLevelName == "Track2")
            animation.Stop("track2CamAnim1");
        else if (Application.loadedLevelName == "Track3")
            animation.Stop("track3CamAnim1");            
    }

    public virtual void turnShaderOn()
    {
        // If the player skipped during the first second, the fader stays off.
        if (!skip)
            fader.SetActive(true);
    }

    public virtual void Update()
    {
        // GetKey is true on every frame the key is held, but skipDemo deactivates this object, so
        // Update stops after the first call.
        if (Input.GetKey(KeyCode.Space))
            skipDemo();
    }

    public virtual void playCamera4()
    {
        if (Application.loadedLevelName == "Track1")
            animation.Play("cameraAnim_mine2", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track2")
            animation.Play("track2CamAnim2", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track3")
            animation.Play("track3CamAnim2", PlayMode.StopAll);

        // Each later clip gets its own delay before the fader: 1.3 s here, 1.2 s for playCamera2
        // and 1.1 s for playCamera5.
        Invoke("thirdAnimationCompleted", 1.3f);
    }

    public virtual void playCamera2()
    {
        if (Application.loadedLevelName == "Track1")
            animation.Play("cameraAnim_mine4", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track2")
            animation.Play("track2CamAnim4", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track3")
            animation.Play("track3CamAnim4", PlayMode.StopAll);
        Invoke("thirdAnimationCompleted", 1.2f);
    }

    public virtual void playCamera5()
    {
        if (Application.loadedLevelName == "Track1")
            animation.Play("cameraAnim_mine3", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track2")
            animation.Play("track2CamAnim3", PlayMode.StopAll);
        else if (Application.loadedLevelName == "Track3")
            animation.Play("track3CamAnim3", PlayMode.StopAll);
        Invoke("thirdAnimationCompleted", 1.1f);
    }
    /// <summary>
    /// Unlike turnShaderOn, this does not check skip.
    /// </summary>
    public virtual void thirdAnimationCompleted() => fader.SetActive(true);

    public virtual void skipDemo()
    {
        skip = true;
        // Sets CarControl's own static flag too, so it sees the skip.
        CarControl.skip = true;
        gui.SetActive(true);
        pickups.SetActive(true);
        fader.SetActive(false);
        // Disabling these components as well as deactivating fader keeps them off even if fader is
        // reactivated later.
        fader.GetComponent<faderScreen>().enabled = false;
        fader.GetComponent<GUITexture>().enabled = false;
        gameObject.SetActive(false);
        enabled = false;
          // Still runs after the object is deactivated, because the method finishes its current
          // call.
          skipbtn.SetActive(false);
    }
}
