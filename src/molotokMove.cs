/*
 * Plays the attached audio source half a second after the object first moves away from where it
 * stood one second after start; posOn is never set again, so this happens once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class molotokMove : MonoBehaviour
{
    public Vector3 startPoss;
    
    public bool posOn;
    
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        startPoss = transform.position;
        posOn = true;
    }

    public void Update()
    {
        if (posOn && startPoss != transform.position)
        {
            StartCoroutine(MolotMove());
            // Clearing posOn here stops later frames from starting another coroutine while the
            // object stays away from startPoss.
            posOn = false;
        }
    }

    public IEnumerator MolotMove()
    {
        yield return new WaitForSeconds(0.5F);
        audio.Play();
    }
}
