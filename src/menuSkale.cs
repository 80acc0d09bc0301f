using System;
using UnityEngine;

[System.Serializable]
public class menuSkale : MonoBehaviour
{
	public menuSkale() {}
	public void Start() {
		// Maps a value laid out for an 800×480 design onto the real screen; on a 1600×960 screen
		// an x of 100 becomes 200.
		float width = guiTexture.pixelInset.x/800 * Screen.width;
		// Rect is a struct, so each field change is made on a copy and must be written back to
		// pixelInset to take effect.
		Rect x = guiTexture.pixelInset;
		x.x = width;
		guiTexture.pixelInset = x;

		float height = guiTexture.pixelInset.y/480 * Screen.height;
		Rect y = guiTexture.pixelInset;
		y.y = height;
		guiTexture.pixelInset = y;

		// Width and height scale by the same ratios as position, so the image keeps its design
		// proportion of the screen.
		float width1 = guiTexture.pixelInset.width/800 * Screen.width;
		Rect z = guiTexture.pixelInset;
		z.width = width1;
		guiTexture.pixelInset = z;

		float height1 = guiTexture.pixelInset.height/480 * Screen.height;
		Rect w = guiTexture.pixelInset;
		w.height = height1;
		guiTexture.pixelInset = w;
	}
}
