using System;
using UnityEngine;


[Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
    public float destroyTime = 5;


    // Use this for initialization
    public virtual void Start()
    {
        // Destroys the whole GameObject destroyTime seconds after Start.
        UnityEngine.Object.Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }
}
