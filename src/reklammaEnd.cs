/*
 * Waits eight seconds after start, then loads the scene named menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class reklammaEnd : MonoBehaviour
{
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(8);
        Application.LoadLevel("menu");
    }
}
