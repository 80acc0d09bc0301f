/*
 * On Start, stretches the GUITexture inset's width and height to the full screen size, keeping its
 * x and y.
 */
using UnityEngine;

[System.Serializable]
public class ramka : MonoBehaviour
{
	public void Start() {
		int screenWidth = Screen.width;
		Rect wid = transform.guiTexture.pixelInset;
		wid.width = screenWidth;
		transform.guiTexture.pixelInset = wid;
		int screenHeight = Screen.height;
		Rect hei = transform.guiTexture.pixelInset;
		hei.height = screenHeight;
		transform.guiTexture.pixelInset = hei;
	}
}
