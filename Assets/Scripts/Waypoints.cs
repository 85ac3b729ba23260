/*
 * Acts as a checkpoint trigger. When the object named Player enters and this is the checkpoint
 * CarMain expects next, it advances the shared static lap and checkpoint counters. It finds the
 * object named Main at start and reads its checkPointArray to identify the expected checkpoint.
 */
using System;
using UnityEngine;

[Serializable]
public class Waypoints : MonoBehaviour
{
    private GameObject mainObject;

    // Use this for initialization
    public virtual void Start()
    {
        mainObject = GameObject.Find("Main");
    }

    // Update is called once per frame
    public virtual void Update()
    {
        print("currentLap " + CarMain.currentLap);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            print("here");
            if (transform == mainObject.GetComponent<CarMain>().checkPointArray[CarMain.currentCheckpoint].transform)
            {
                print("hi");
                if (CarMain.currentCheckpoint + 1 < mainObject.GetComponent<CarMain>().checkPointArray.Length)
                {

                    // A lap is counted when the checkpoint at index 0 is passed.
                    if (CarMain.currentCheckpoint == 0)
                        CarMain.currentLap++;
                    // The next index comes from this object's name, which must parse as an
                    // integer, or int.Parse throws.
                    CarMain.currentCheckpoint = int.Parse(transform.name);

                }
                else
                {
                    // Passing the last checkpoint in the array resets the expected checkpoint to
                    // index 0.
                    CarMain.currentCheckpoint = 0;
                    print("bye");
                }
            }
        }
    }
}
