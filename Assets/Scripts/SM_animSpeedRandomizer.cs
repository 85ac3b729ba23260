/*
 * At start, sets the default animation clip's playback speed to a random value between minSpeed
 * and maxSpeed.
 */
using System;
using UnityEngine;


[Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour
{
    public float minSpeed = 0.7f;
    public float maxSpeed = 1.5f;


    // Use this for initialization
    public virtual void Start()
    {
        animation[animation.clip.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }
}
