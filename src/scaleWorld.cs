/*
 * A script declaring Awake and Update with no statements in either.
 */
using UnityEngine;

[System.Serializable]
public class scaleWorld : MonoBehaviour
{
	public void Awake() {}	
	
	public void Update() 
	{
	}
}
