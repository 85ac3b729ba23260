/*
 * Fades a rim shader by lowering the material's _AllPower from startStr each frame. The drop grows
 * by speed times startStr per second.
 */
using System;
using UnityEngine;


[Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
{
    public float startStr = 2;
    public float speed = 3;
    private float timeGoes;
    private float currStr;


    // Update is called once per frame
    public virtual void Update()
    {
        timeGoes += Time.deltaTime * speed * startStr;
        // With startStr 2 and speed 3, the value falls 6 per second, so it reaches zero after a
        // third of a second and then goes negative.
        currStr = startStr - timeGoes;
        renderer.material.SetFloat("_AllPower", currStr);
    }
}
