/*
 * Spins the four wheel objects of a showroom car and reacts to named triggers in the CarSelection
 * scene. A trigger can slow the car, stop it, or set CarSelection's next and previous button
 * flags, and Update sets the speed back to 5 whenever CarSelection marks any car as moving.
 */
using UnityEngine;

public class Rotatewheels : MonoBehaviour {
    public GameObject WheeLF;
    public GameObject WheelFR;
    public GameObject WheelRL;
    public GameObject WheelRR;
    public GameObject smokeEffect;
    public int speed=5;

    void Start()
    {
        speed = 5;
    }
    // Update is called once per frame
    void Update()
    {
        // Each wheel turns about its local X axis at 90 * speed degrees per second; at speed 5
        // that is 450 degrees per second, scaled by frame time.
        WheeLF.transform.Rotate(90 * Time.deltaTime * speed, 0, 0);
        WheelFR.transform.Rotate(90 * Time.deltaTime * speed, 0, 0);
        WheelRL.transform.Rotate(90 * Time.deltaTime * speed, 0, 0);
        WheelRR.transform.Rotate(90 * Time.deltaTime * speed, 0, 0);
        if (CarSelection.moveorangecar_Now == true || CarSelection.movebluecar_Now == true || CarSelection.movemclarencar_Now == true ||  CarSelection.movewhitecar_Now == true || CarSelection.moveyellocar_Now == true)
            speed = 5;
    }
    void OnTriggerEnter(Collider col)
    {
        // Trigger handling applies only in the CarSelection scene.
        if (Application.loadedLevelName == "CarSelection")
        {
            if (col.gameObject.name.Equals("break"))
            {
                // Each "break" trigger lowers the speed by 1 but not below 0.
                if (speed > 0)
                {
                    speed--;

                }
                gameObject.transform.FindChild ("prefab").animation.Play("break 1", PlayMode.StopAll);
            }
            if (col.gameObject.name.Equals("stop"))
            {
                speed = 0;
                gameObject.GetComponent<hoMove>().Stop();
                // Next shows for carcounter below 5 and previous for carcounter above 1; at
                // carcounter 1, only next appears.
                if (CarSelection.carcounter < 5)
                    CarSelection.showNextbtn_car = true;
                else
                    CarSelection.showNextbtn_car = false;

                if (CarSelection.carcounter > 1)
                    CarSelection.showPreviousbtn_car = true;
                else
                    CarSelection.showPreviousbtn_car = false;
            }

            if (col.gameObject.name.Equals("stop2"))
            {
                speed = 0;
                gameObject.GetComponent<hoMove>().Stop();


            }
        }


    }
}
