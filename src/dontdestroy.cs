using UnityEngine;

// Keeps its object across level loads; onMenu tells the menu that its level picker is open.
[System.Serializable]
public class dontdestroy : MonoBehaviour
{
	public static bool onMenu;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
