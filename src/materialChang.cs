/*
 * Holds an array of textures assigned in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class materialChang : MonoBehaviour
{
    public Texture[] textureBoll;

    public virtual void Start()
    {
    }
}
