/*
 * Each frame, stretches this object's LineRenderer between two assigned transforms, with point 0
 * at sndJoin and point 1 at fstJoin.
 */
using System;
using UnityEngine;

[Serializable]
public class lineJoin : MonoBehaviour
{
    public Transform fstJoin;
    public Transform sndJoin;

    public virtual void Update()
    {
        LineRenderer lineRender = (LineRenderer)GetComponent(typeof(LineRenderer));
        lineRender.SetPosition(0, sndJoin.position);
        lineRender.SetPosition(1, fstJoin.position);
    }
}
