/*
 * On start, sets slData's static onSave flag to request its save-and-load chain; Update does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class testWWW : MonoBehaviour
{
    private string url = "http://203.0.113.10/toonBoll/newversion.txt";

    private string newVersion;

    public void Start()
    {
        slData.onSave = true;
    }

    public void Update()
    {
    }
}
