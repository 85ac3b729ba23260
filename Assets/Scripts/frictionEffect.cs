/*
 * Handles the player car's contacts with opponents, terrain, fences and track triggers, and the
 * visual and audio reactions to them. Each frame Update resets a flipped or stuck car through
 * CarMain and casts rays ahead and to each side. Those hits stop the car's spin, show spark or
 * explosion objects chosen by CarMain.switchfriction, and can start a slow-motion crash. The
 * physics callbacks do the same for real contacts and also count laps, checkpoints, boosters and
 * ramp jumps. Effects are switched on directly and switched off by timed Invoke calls, and a crash
 * runs slowMotionEffect, then resetTime, then setslowMotion and startsound in sequence. The flash
 * coroutine blinks the car's renderers after each reset.
 */
using UnityEngine;
using System.Collections;


public class frictionEffect : MonoBehaviour
{
    /// <summary>
    /// Played at the car's position on an opponent hit, only when PlayerPrefs "SoundOn" holds the
    /// string "True".
    /// </summary>
    public AudioClip collisionSound;
    public AudioClip roadcolSound;
    public AudioClip boostPickup;
    /// <summary>
    /// Played through this object's AudioSource at volume scale 2 on fast terrain and fence
    /// impacts.
    /// </summary>
    public AudioClip windshieldBreak;
    /// <summary>
    /// Spark objects for switchfriction modes 2 and 3; friction is moved to the hit point, while
    /// friction1 and friction2 are shown where they already are, for right and left scrapes.
    /// </summary>
    public GameObject friction;
    public GameObject friction1;
    public GameObject friction2;
    /// <summary>
    /// Shown at the hit point in switchfriction mode 1 and hidden again by disableexplosion after
    /// 0.15 s of scaled time.
    /// </summary>
    public GameObject explosion;
    /// <summary>
    /// Spark objects for switchfriction modes 0 and 1; orgfriction is moved to each hit,
    /// orgfriction1 and orgfriction2 are fixed right and left versions.
    /// </summary>
    public GameObject orgfriction;
    public GameObject orgfriction1;
    public GameObject orgfriction2;
    /// <summary>
    /// Shared by every raycast in Update, so each Raycast call overwrites the result of the one
    /// before it.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Latches after a "Trigger" entry so counter rises at most once until setFalseAgain clears it.
    /// </summary>
    bool once;
    /// <summary>
    /// Latches after the first collision sound or opponent animation so a ray that keeps hitting
    /// does not replay them every frame; cleared by disableFriction and disableexplosion.
    /// </summary>
    bool soundbool;
    bool onetime;
    /// <summary>
    /// Incremented in OnTriggerEnter by "Trigger"-tagged volumes, gated by once.
    /// </summary>
    public int counter;
    /// <summary>
    /// Copy of the static SimpleGUI.waypointtrig taken right after each wrong-direction trigger
    /// raises it.
    /// </summary>
    public int waypoint;
    /// <summary>
    /// Set by OnCollisionEnter while a contact effect is on its timer; while it is true, Update's
    /// nothing-hit branch does not queue an early disableFriction.
    /// </summary>
    bool frictbool;
    /// <summary>
    /// Static, so the count is shared by every instance and survives scene loads until Start sets
    /// it back to 0.
    /// </summary>
    public static int nitoCount = 0;
    bool changespeed;
    public int count;
    public CarControl carcontrolScript;

    /// <summary>
    /// Number parsed from the name of the last checkpoint trigger entered.
    /// </summary>
    public int checkPoint;
    public bool lapFinished;
    /// <summary>
    /// Progress flags; each is set only if all lower ones are set, so checkpoints 1 to 5 must be
    /// met in order before checkpoint 6 can end the lap.
    /// </summary>
    public bool check1;
    public bool check2;
    public bool check3;
    public bool check4;
    public bool check5;
    /// <summary>
    /// Advanced from 1 to 2 to 3 by the triggers named "playerangle2" and "playerangle3".
    /// </summary>
    bool playerAngle1 = true;
    bool playerAngle2;
    bool playerAngle3;
    public SimpleGUI Simplegui_Script;
    public CarMain carmain_Script;
    public CameraControl Camcontrol_script;
    public GameObject glassBreak;
    /// <summary>
    /// True from a fast fence impact until resetTime; while set, Update does not release
    /// carcontrolScript.stopShake.
    /// </summary>
    bool fencecollided;
    /// <summary>
    /// True between slowMotionEffect and resetTime.
    /// </summary>
    public bool wreck;
    public GameObject fireworkEffect;
    public GameObject hurdles;
    CarSound carsound_script;
    public GameObject carAudio;
    /// <summary>
    /// Seconds the car has stayed almost still under tilt controls; reset whenever it moves or a
    /// reset fires.
    /// </summary>
    float timer_carStuck;
    public GameObject[] crowdSounds;
    public AudioClip crowd_sound;
    bool playcrowdsound = true;

    /// <summary>
    /// Cached once in Start; Update shows or hides the MeshRenderer of every entry.
    /// </summary>
    GameObject[] fences;
    /// <summary>
    /// Only bit 9 is set (value 512), so rays using this mask hit colliders on layer 9 alone; the
    /// next mask likewise keeps only layer 8 (value 256).
    /// </summary>
    int opponentLayerMask = 1 << 9;
    int obstacleLayerMask = 1 << 8;

    /// <summary>
    /// Puts every flag back to its starting value, including the static nitoCount, and caches
    /// components and fences before Update first runs.
    /// </summary>
    void Start()
    {
        counter = 0;
        count = 0;
        once = false;
        soundbool = false;
        onetime = false;
        frictbool = false;
        changespeed = false;
        lapFinished = false;
        playerAngle1 = true;
        playerAngle2 = playerAngle3 = false;
        checkPoint = 0;
        nitoCount = 0;
        check1 = check2 = check3 = check4 = check5 = false;
        fencecollided = wreck = false;
        opponentLayerMask = 1 << 9;
        obstacleLayerMask = 1 << 8;
        // CarSound must sit on this same GameObject, since the collision and ramp handlers write
        // its rampjump flag without a null check.
        carsound_script = gameObject.GetComponent<CarSound>();
        timer_carStuck = 0.0f;
        playcrowdsound = true;
        // FindGameObjectsWithTag returns only active objects, and this runs once, so fences
        // activated later are not in the array.
        fences = GameObject.FindGameObjectsWithTag("fence");
    }
    /// <summary>
    /// Runs in this order each frame: flip check, tilt-control stuck check, one
    /// forward/right/left/terrain ray chain where only the first hit is handled, then a separate
    /// long ray that sets fence visibility.
    /// </summary>
    void Update()
    {
        // eulerAngles.z lies in 0 to 360, so 90 to 270 means the car has rolled past its side; for
        // example, z = 180 is upside down.
        if ((transform.eulerAngles.z >= 90) && (transform.eulerAngles.z <= 270)) //Checks for car stuck problem// for players
        {
            // The car must also be nearly still (speed under 2) and the level older than 5 s, so a
            // car settling at the start is not reset; the reset then blinks the car with flash.
            if ((rigidbody.velocity.magnitude < 2) && (Time.timeSinceLevelLoad > 5.0f))
            {
                carmain_Script.Reset();
                StartCoroutine("flash");
            }
        }

        // PlayerPrefs stores this setting as a string, so only the exact text "True" enables the
        // check.
        if (PlayerPrefs.GetString("tiltControl") == "True") // car stuck problem for tilt controls
        {
            // Needs more than 1 s of continuous near-zero speed after the first 10 s; at 60 fps
            // that is about 61 frames in a row, and one faster frame sends the timer back to 0
            // through the else branch.
            if ((rigidbody.velocity.magnitude <= 0.029) && (Time.timeSinceLevelLoad > 10.0f))
            {
                timer_carStuck += Time.deltaTime;
                if (timer_carStuck > 1.0f)
                {
                    carmain_Script.Reset();
                    timer_carStuck = 0.0f;
                }
            }
            else
                timer_carStuck = 0.0f;
        }

        /********RAY CAST DESIGN IN FRONT*******/
        if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), transform.forward, out hit, 4, opponentLayerMask))
        {

            // The front ray starts 1 unit above the pivot, reaches 4 units and sees only layer 9;
            // when it hits, the side and terrain rays below are skipped this frame because they
            // are else-if branches.
            if (hit.collider.tag.Contains("Opponent"))
            {
                // Angular velocity is only cleared on a non-kinematic body, which stops the car
                // from spinning away from the hit.
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // Sound and opponent animation fire once per contact; soundbool stays true until a
                // disable call clears it.
                if (!soundbool)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        AudioSource.PlayClipAtPoint(collisionSound, transform.position);
                    }

                    // Requires the hit object's first child to have an Animation component holding
                    // a clip named "opponentCar1Anim1".
                    hit.transform.GetChild(0).animation.Play("opponentCar1Anim1");
                    soundbool = true;
                }
               
                // switchfriction chooses the effect: 0 shows orgfriction for 0.8 s, 1 the
                // explosion for 0.15 s, 2 friction for 0.15 s, and any other value shows nothing;
                // a new Invoke is queued every frame the ray still hits.
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = hit.point;
                    orgfriction.SetActive(true);
                    Invoke("disableFriction", 0.8f);
                }
                else if (CarMain.switchfriction == 1)
                {
                    explosion.transform.position = hit.point;
                    explosion.SetActive(true);
                    Invoke("disableexplosion", 0.15f);                    
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = hit.point;
                    friction.SetActive(true);
                    Invoke("disableFriction", 0.15f);
                }
                
            }
        }
        /********RAY CAST DESIGN IN RIGHT*******/
        else if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), transform.right, out hit, 2, obstacleLayerMask))
        {
            // The right ray starts at the same height, reaches 2 units, sees only layer 8 and
            // reacts only to a tag exactly equal to "Terrain".
            if (hit.collider.tag == "Terrain")
            {
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // Side sparks get no timer here; they stay on until a later frame where no ray
                // hits and the else branch queues disableFriction. Mode 0 places orgfriction 0.8
                // up and one unit to the right of the car.
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = transform.position + new Vector3(0, 0.8f, 0) + transform.right;
                    orgfriction.SetActive(true);
                }
                else if (CarMain.switchfriction == 1)
                {
                    orgfriction1.SetActive(true);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = transform.position + new Vector3(0, 0.4f, 0) + transform.right;
                    friction.SetActive(true);
                }
                else if (CarMain.switchfriction == 3)
                {
                    friction1.SetActive(true);
                }
                // Held true while scraping; released by the nothing-hit branch below unless a
                // fence crash is in progress.
                carcontrolScript.stopShake = true;
            }
        }
        /********RAY CAST DESIGN IN LEFT*******/
        else if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), -transform.right, out hit, 2, obstacleLayerMask))
        {
            // Mirror of the right-side check using -transform.right, except that any tag
            // containing "Terrain" counts.
            if (hit.collider.tag.Contains("Terrain"))
            {
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }
                
                // Same mode table as the right side, but using the left-hand objects orgfriction2
                // and friction2 and offsets one unit to the left.
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = transform.position + new Vector3(0, 0.8f, 0) + -transform.right;
                    orgfriction.SetActive(true);
                }
                else if (CarMain.switchfriction == 1)
                {
                    orgfriction2.SetActive(true);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = transform.position + new Vector3(0, 0.4f, 0) + -transform.right;
                    friction.SetActive(true);
                }
                else if (CarMain.switchfriction == 3)
                {
                    friction2.SetActive(true);
                }
                carcontrolScript.stopShake = true;
            }
        }
        else if (Physics.Raycast(transform.position + new Vector3(0, 0.8f, 0), transform.forward, out hit, 4, obstacleLayerMask))
        {
            // The low terrain ray starts 0.8 up, reaches 4 units and is reached only when the
            // three rays above all missed.
            if (hit.collider.tag.Contains("Terrain"))
            {
                // Speeds above 5 stop spin and shake; at 10 or more a crash also starts. For
                // example, a speed of 7 only clears spin, while 12 also plays the windshield sound
                // once and enters slow motion.
                if (rigidbody.velocity.magnitude > 5)
                {
                    if (!rigidbody.isKinematic)
                    {
                        rigidbody.angularVelocity = Vector3.zero;
                    }
                    carcontrolScript.stopShake = true;
                }

                if (rigidbody.velocity.magnitude >= 10)
                {
                    if (!soundbool)
                    {
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                        {
                            audio.PlayOneShot(windshieldBreak, 2f);
                        }
                        soundbool = true;
                    }
                    // Called again on every frame the condition holds, each time queuing another
                    // resetTime; the first resetTime to run cancels the rest.
                    slowMotionEffect();
                }
            }
        }
        else
        {
            // No ray hit anything this frame: unless a collision effect is still timing out, a
            // zero-delay disableFriction is queued to clear every spark object.
            if(!frictbool)
                Invoke("disableFriction", 0);

            // Releases the shake lock except during a fence crash, whose own reset clears
            // fencecollided.
            if(!fencecollided)
                carcontrolScript.stopShake = false;
        }

        // Independent 25-unit forward ray on layer 8: all fences become visible when the hit's tag
        // contains "fence" and all are hidden when nothing is hit; a hit on a non-fence object
        // leaves their state unchanged.
        if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), transform.forward, out hit, 25, obstacleLayerMask))
        {
            if (hit.collider.tag.Contains("fence"))
            {
                for (int i = 0; i < fences.Length; i++)
                {
                    // Assumes every fence has a MeshRenderer; the lookup is repeated for each
                    // fence on every frame this branch runs.
                    fences[i].GetComponent<MeshRenderer>().enabled = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < fences.Length; i++)
            {
                fences[i].GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Reacts to real physics contacts with the same effects as the rays, and adds fence crashes
    /// and landing handling.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag.Equals("friction") || col.transform.tag.Equals("Opponent"))
        {
            // With several contact points the same effect object is moved to each in turn, so it
            // ends at the last point, and one Invoke is queued per point.
            foreach (ContactPoint cp in col.contacts)
            {
                // Blocks Update's nothing-hit branch from clearing the effect before its own timer
                // runs out.
                frictbool = true;
                // Mode 0 and mode 2 raise the effect 0.25 above the contact point; mode 1 puts the
                // explosion exactly on it.
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = cp.point + new Vector3(0, 0.25f, 0);
                    orgfriction.SetActive(true);
                    Invoke("disableFriction", 1f);
                }
                else if (CarMain.switchfriction == 1)
                {
                    explosion.transform.position = cp.point;
                    explosion.SetActive(true);
                    Invoke("disableexplosion", 0.15f);                    
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = cp.point + new Vector3(0, 0.25f, 0);
                    friction.SetActive(true);
                    Invoke("disableFriction", 0.15f);   
                }                
            }
        }

        // Unlike the ray path, no soundbool check is made here, so every new contact with an
        // opponent replays the animation and sound.
        if (col.transform.tag.Equals("Opponent"))
        {
            if (!rigidbody.isKinematic)
            {
                rigidbody.angularVelocity = Vector3.zero;
            }

            col.gameObject.transform.GetChild(0).animation.Play("opponentCar1Anim1");
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                AudioSource.PlayClipAtPoint(collisionSound, transform.position);
            }
        }

        if (col.gameObject.name == "sidecolliders")
        {
        }

        // Fence hits below speed 8 do nothing; at 8 or more they play the glass sound, lock
        // shaking and start the slow-motion crash.
        if (col.gameObject.tag == "fence")
        {
            if (rigidbody.velocity.magnitude >= 8)
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    audio.PlayOneShot(windshieldBreak, 2f);
                }
                fencecollided = true;
                carcontrolScript.stopShake = true;
                slowMotionEffect();
            }            
        }

        // Landing on terrain or ground undoes the "rampenter" trigger: tilt steering comes back
        // for tilt or gamepad players and the ramp-jump sound state is cleared.
        if (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Ground")
        {
            if (PlayerPrefs.GetString("tiltControl") == "True" || PlayerPrefs.GetString("GamepadControl") == "True")
            {
                CarMain.tilt = true;
            }
            carsound_script.rampjump = false;
        }
    }

    /// <summary>
    /// Dispatches on the entered trigger's tag or name; several checks can match the same collider
    /// because they are separate if blocks.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Each entry queues setFalseAgain, so counter can rise again 5 s after the first queued
        // call. For example, entries at 0 s and 2 s add 1, once clears at 5 s, and an entry at 6 s
        // adds 1 again.
        if (other.gameObject.tag.Equals("Trigger"))
        {
            if (!once)
            {
                counter = counter + 1;
                once = true;
            }
            Invoke("setFalseAgain", 5f);

        }

        if (other.gameObject.tag.Equals("wrongdirection") || other.gameObject.tag.Equals("wrongdirectiontrack2"))
        {
            
                // The static waypointtrig is shared by every instance; the trigger's name must be
                // a plain integer or int.Parse throws a FormatException.
                SimpleGUI.waypointtrig = SimpleGUI.waypointtrig + 1;
                waypoint = SimpleGUI.waypointtrig;
                CarMain.currentCheckpoint = int.Parse(other.gameObject.transform.name);
        }

        // A booster pickup adds to nitoCount, shows the firework at the pickup for 0.8 s, starts
        // the nitro and destroys the pickup so it cannot be taken twice.
        if (other.gameObject.tag.Equals("booster"))
        {
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                audio.PlayOneShot(boostPickup, 2f);
            }  
            nitoCount++;
            fireworkEffect.SetActive(true);
            fireworkEffect.transform.position = other.gameObject.transform.position;
            Invoke("fireworkFalse", 0.8f);
            carcontrolScript.nitroBoost();
            Destroy(other.gameObject);

        }
       
        // The checkpoint's name must parse as an integer. Flags are never cleared after Start, so
        // for example passing 1, 2, 4 ignores 4 because check3 is still false.
        if (other.gameObject.tag.Equals("Checkpoints"))
        {
            checkPoint = int.Parse(other.gameObject.name);
            
            if (checkPoint == 1)
            {
                check1 = true;
            }
            if (checkPoint == 2 && check1)
            {
                check2 = true;
            }
            if (checkPoint == 3 && check1 && check2)
            {
                check3 = true;
            }
            if (checkPoint == 4 && check1 && check2 && check3)
            {
                check4 = true;
            }
            if (checkPoint == 5 && check1 && check2 && check3 && check4)
            {
                check5 = true;
            }
            if (checkPoint == 6 && check1 && check2 && check3 && check4 && check5)
            {
                // Ending the lap freezes the player: controls stop, the camera goes to its level
                // view, hoMove replaces CarControl, the body turns kinematic, this script's Update
                // stops, both AI scripts are told to stop, hurdles hide and the level dialogue
                // opens.
                lapFinished = true;
                CarMain.stopContols = true;
                Camcontrol_script.counter = 5;
                Camcontrol_script.levelCam();
                gameObject.GetComponent<CarControl>().enabled = false;
                gameObject.GetComponent<hoMove>().enabled = true;
                rigidbody.isKinematic = true;
                this.enabled = false;
                AI_Script.stopCarbool = true;
                AI_Script1.stopCarbool = true;                
                hurdles.SetActive(false);
                Simplegui_Script.levelDialogue();
            }
        }

        // Only the forward steps are handled; nothing here sets playerAngle1 back to true.
        if (other.gameObject.name.Equals("playerangle2"))
        {
            playerAngle1 = false;
            playerAngle2 = true;
        }
        if (other.gameObject.name.Equals("playerangle3"))
        {
            playerAngle2 = false;
            playerAngle3 = true;
        }

        // Ramp entry turns off tilt steering until landing. Speeds 1 to 25 get a forward push of
        // 6000 for one call, speeds above 25 a small backward push of 70, and speeds under 1 get
        // no force; for example, 20 is pushed forward and 30 is slowed.
        if (other.gameObject.name.Equals("rampenter")) // for booster in ramp
        {
            
            if (PlayerPrefs.GetString("tiltControl") == "True" || PlayerPrefs.GetString("GamepadControl") == "True")
            {
                CarMain.tilt = false;
            }
            if (rigidbody.velocity.magnitude >= 1.0f && rigidbody.velocity.magnitude <= 25.0f)
            {
                rigidbody.AddForce(transform.forward * 6000, ForceMode.Force);
            }
            else if (rigidbody.velocity.magnitude > 25.0f)
            {
                rigidbody.AddForce(-transform.forward * 70, ForceMode.Force);
            }          
            carsound_script.rampjump = true;
        }

        // Turns the crowd's AudioSource on; nothing here turns it off again.
        if (other.gameObject.name.Equals("CrowdCheers"))
        {
            other.gameObject.GetComponent<AudioSource>().enabled = true;
        }
    }

    void OnTriggerExit(Collider other)
    {}

    /// <summary>
    /// Invoked 5 s after a "Trigger" entry so the next lap trigger can count.
    /// </summary>
    void setFalseAgain()
    {
        once = false;
    }

    /// <summary>
    /// Clears every spark object whichever mode lit it, plus both latches, and restores angular
    /// drag to 0.075. The CancelInvoke drops the other queued disableFriction calls that repeated
    /// frames built up.
    /// </summary>
    void disableFriction()
    {
        frictbool = false;
        friction.SetActive(false);
        friction1.SetActive(false);
        friction2.SetActive(false);
        orgfriction.SetActive(false);
        orgfriction1.SetActive(false);
        orgfriction2.SetActive(false);
        soundbool = false;
        rigidbody.angularDrag = 0.075f;
        CancelInvoke("disableFriction");
    }

    /// <summary>
    /// Counterpart to disableFriction for the explosion object only; it does not touch the spark
    /// objects or angular drag.
    /// </summary>
    void disableexplosion()
    {
        frictbool = false;
        explosion.SetActive(false);
        soundbool = false;
        CancelInvoke("disableexplosion");
    }

    /// <summary>
    /// Ends a crash: time runs at normal speed again, crash state clears, the camera returns to
    /// view 0, the car is reset and blinked, then slow motion ends after 0.5 s and car audio
    /// returns after 1 s. Invoke delays use scaled time, so these run at real speed now that
    /// timeScale is 1.
    /// </summary>
    void resetTime()
    {
        Time.timeScale = 1.0f;
        glassBreak.SetActive(false);
        wreck = false;
        fencecollided = false;
        Camcontrol_script.counter = 0;
        Camcontrol_script.Next();
        carmain_Script.Reset();
        StartCoroutine("flash");
        Invoke("setslowMotion", 0.5f);
        Invoke("startsound", 1f);
        // Drops the extra resetTime calls that repeated slowMotionEffect calls queued.
        CancelInvoke("resetTime");
    }

    void setslowMotion()
    {
        Camcontrol_script.slowMotion = false;
    }

    /// <summary>
    /// Restores car audio only when sound is enabled, otherwise keeps it off.
    /// </summary>
    void startsound()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            carAudio.SetActive(true);
        }
        else
        {
            carAudio.SetActive(false);
        }
        CancelInvoke("startsound");
    }

    /// <summary>
    /// Starts a crash at one fifth speed with car audio off and glass shown, switches off every
    /// boost on CarControl, and queues resetTime. Because Invoke follows scaled time, 0.45 s at a
    /// timeScale of 0.2 lasts about 2.25 s of real time.
    /// </summary>
    void slowMotionEffect()
    {
        Time.timeScale = 0.2f;
        carAudio.SetActive(false);
        glassBreak.SetActive(true);
        wreck = true;
        // Both static boost flags and all five booster-off calls run so that no boost carries over
        // into the reset.
        CarControl.nitroboost = false;
        carcontrolScript.boosternitroOff();
        CarControl.carBoost = false;
        carcontrolScript.boosterOff();
        carcontrolScript.booster2Off();
        carcontrolScript.booster3Off();
        carcontrolScript.booster4Off();
        Camcontrol_script.slowMotion = true;
        Invoke("resetTime", 0.45f);
    }

    /// <summary>
    /// Invoked 0.8 s after a booster pickup.
    /// </summary>
    void fireworkFalse()
    {
        fireworkEffect.SetActive(false);
    }

    /// <summary>
    /// Blinks the car model off, on, off, on, with 0.2 s between steps (0.6 s of scaled time in
    /// all), so every branch ends visible. The child paths depend on the root object's name
    /// Control1 to Control4; any other root name blinks nothing, and a missing child throws a
    /// NullReferenceException.
    /// </summary>
    IEnumerator flash()
    {
        if (transform.root.name.Equals("Control1"))
        {
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;
           
            // WaitForSeconds follows Time.timeScale, which resetTime has already put back to 1
            // before it starts this coroutine.
            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;
        }

        else if (transform.root.name.Equals("Control2"))
        {
            // In this hierarchy the interior mesh sits outside "prefab", under its own child
            // object.
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;
           
            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;
            
            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;
            
            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;
        }

        else if (transform.root.name.Equals("Control3"))
        {
            // Same four-step blink applied to this hierarchy's body, glass, lights, interior and
            // wheel meshes.
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;  
           
            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;  

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;  

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;             
        }

        else if (transform.root.name.Equals("Control4"))
        {
            // In this hierarchy the body meshes sit under a separate model child, and each wheel's
            // renderer sits on its first child and on that child's own first child.
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface4").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface1").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface3").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Front Glass").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Bumper01").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Light").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Frunt Right Light").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Frunt Bumper").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Bumper").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Number Plate").renderer.enabled = false;
            transform.FindChild("WheelFL").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFL").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFR").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFR").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRL").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRL").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRR").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRR").GetChild(0).GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface4").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface1").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface3").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Front Glass").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Bumper01").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Light").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Frunt Right Light").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Frunt Bumper").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Bumper").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Number Plate").renderer.enabled = true;
            transform.FindChild("WheelFL").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFL").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFR").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFR").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRL").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRL").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRR").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRR").GetChild(0).GetChild(0).renderer.enabled = true;

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface4").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface1").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface3").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Front Glass").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Bumper01").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Light").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Frunt Right Light").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Frunt Bumper").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Back Bumper").renderer.enabled = false;
            transform.FindChild("MC fbx").FindChild("Number Plate").renderer.enabled = false;
            transform.FindChild("WheelFL").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFL").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFR").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelFR").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRL").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRL").GetChild(0).GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRR").GetChild(0).renderer.enabled = false;
            transform.FindChild("WheelRR").GetChild(0).GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface4").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface1").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("McLaren").FindChild("polySurface2").FindChild("polySurface3").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Front Glass").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Bumper01").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Light").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Frunt Right Light").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Frunt Bumper").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Back Bumper").renderer.enabled = true;
            transform.FindChild("MC fbx").FindChild("Number Plate").renderer.enabled = true;
            transform.FindChild("WheelFL").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFL").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFR").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelFR").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRL").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRL").GetChild(0).GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRR").GetChild(0).renderer.enabled = true;
            transform.FindChild("WheelRR").GetChild(0).GetChild(0).renderer.enabled = true;
        }
    }
}
