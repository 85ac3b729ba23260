/*
 * At start, plays one clip picked at random from animList and gives it a random playback speed
 * between minSpeed and maxSpeed.
 */
using System;
using UnityEngine;


[Serializable]
public class SM_animRandomizer : MonoBehaviour
{
    public AnimationClip[] animList;
    public AnimationClip actualAnim;
    public float minSpeed = 0.7f;
    public float maxSpeed = 1.5f;


    // Use this for initialization
    public virtual void Start()
    {
        // The integer Random.Range excludes its upper bound, so every index can be picked. An
        // empty animList fails here.
        actualAnim = animList[UnityEngine.Random.Range(0, animList.Length)];
        animation.Play(actualAnim.name);
        animation[actualAnim.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }
}
