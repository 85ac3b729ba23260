/*
 * Scrolls the material's main texture horizontally at speed units per second. The x offset wraps
 * with % 1, which keeps its magnitude below 1.
 */
using System;
using UnityEngine;


[Serializable]
public class motorturn : MonoBehaviour
{
    public Vector2 offset = Vector2.zero;
    public float speed = 0.5f;


    // Update is called once per frame
    public virtual void Update()
    {
        offset.x = (offset.x + speed * Time.deltaTime) % 1;
        renderer.material.mainTextureOffset = offset;
    }
}
