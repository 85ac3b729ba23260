using System;
using UnityEngine;


[Serializable]
public class startStunt : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {
    }
}
