/*
 * Runs the intro sequence with a full-screen GUI texture that fades toward black. Each time its
 * alpha reaches 0.85, StartScene acts on counter. The first three fades start the next camera clip
 * on cam. The fourth turns off the animation camera, shows gui and pickups, and hides the skip
 * button. After each step the texture is cleared and this object deactivates itself, so the next
 * fade only begins when it is enabled again and OnEnable sets startToFade.
 */
using System;
using UnityEngine;


[Serializable]
public class faderScreen : MonoBehaviour
{
    public float fadeSpeed = 1.5f;
    private Transform player;
    private bool sceneStarting = true;
    public cameraAnimate cam;
    private bool startToFade;
    public int counter;
    public GameObject MainCamera;
    public GameObject[] OpponentCars;
    public GameObject[] OpponentCars2;
    public GameObject gui;
    public AI_Script[] AIScript;
    public AI_Script1[] AIScript1;
    public GameObject pickups;
    public GameObject skipbtn;


    // Use this for initialization
    public virtual void Awake()
    {
        // AIScript and AIScript1 must already be at least as long as their car arrays, or the
        // indexing fails.
        int i;
        for (i = 0; i < OpponentCars.Length; i++)
        {
            AIScript[i] = OpponentCars[i].GetComponent<AI_Script>();
        }

        int j;
        for (j = 0; j < OpponentCars2.Length; j++)
        {
            AIScript1[j] = OpponentCars2[j].GetComponent<AI_Script1>();
        }
        startToFade = false;
        counter = 0;
        // Stretches the GUI texture over the whole screen.
        guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        Invoke("startFading", 0);
        player = GameObject.FindGameObjectWithTag("playerControl").transform;
    }


    public virtual void startFading()
    {
        startToFade = true;
    }

    /// <summary>
    /// sceneStarting is never cleared here, so fading runs whenever startToFade is set.
    /// </summary>
    public virtual void Update()
    {
        // If the scene is starting then fade to black.
        if (startToFade && sceneStarting)
            StartScene();
    }


    /// <summary>
    /// Lerp moves the colour a fraction of the remaining gap each frame, for example 1.5 times
    /// 1/60, which is 0.025 at 60 fps. Alpha therefore only approaches black, and the 0.85
    /// threshold in StartScene is what ends a fade.
    /// </summary>
    public virtual void FadeToBlack()
    {
        // Lerp the colour of the texture between itself and black at speed.
        guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
    }

    public virtual void OnEnable()
    {
        startFading();
    }

    public virtual void StartScene()
    {
        FadeToBlack();
        // counter records how many steps have run. Each branch handles one step and then advances
        // counter.
        if (guiTexture.color.a >= 0.85f)
        {
            if (counter == 0)
            {
                startToFade = false;
                cam.playCamera4();
                guiTexture.color = Color.clear;
                gameObject.SetActive(false);
                counter++;
                // Each step sets the speed for the next fade: 1.75 for the second, 2.5 for the
                // third and fourth, and 4 after the last.
                fadeSpeed = 1.75f;
            }
            else if (counter == 1)
            {
                startToFade = false;
                cam.playCamera5();
                guiTexture.color = Color.clear;
                gameObject.SetActive(false);
                counter++;
                fadeSpeed = 2.5f;
            }
            else if (counter == 2)
            {
                startToFade = false;
                cam.playCamera2();
                guiTexture.color = Color.clear;
                gameObject.SetActive(false);
                counter++;
                fadeSpeed = 2.5f;
            }
            else if (counter == 3)
            {
                // This is the final step. Once counter exceeds 3, no branch matches.
                startToFade = false;
                GameObject.Find("AnimationCamera").SetActive(false);
                gui.SetActive(true);
                pickups.SetActive(true);
                skipbtn.SetActive(false);
                guiTexture.color = Color.clear;
                gameObject.SetActive(false);
                counter++;
                fadeSpeed = 4;
            }
        }
    }
}
