/*
 * Scrolls the main texture of one renderer material by adding speedX and speedY per second to its
 * texture offset every frame.
 */
using System;
using UnityEngine;


[Serializable]
public class SM_UVScroller : MonoBehaviour
{
    public int targetMaterialSlot;
    public float speedY = 0.5f;
    public float speedX;
    private float timeWentX;
    private float timeWentY;


    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        timeWentY += Time.deltaTime * speedY;
        timeWentX += Time.deltaTime * speedX;
        // targetMaterialSlot must be a valid index into renderer.materials. The offsets grow
        // without bound.
        renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
    }
}
