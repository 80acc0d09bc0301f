using UnityEngine;

[System.Serializable]
public class scaleWorld : MonoBehaviour
{
	public scaleWorld() {}
	public void Awake() {}	
	
	public void Update() 
	{
	}
}
