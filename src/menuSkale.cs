/*
 * On Start, rescales the object's GUITexture inset from the 800 by 480 design size to the current
 * screen, field by field. For example, an x of 400 on a 1600-pixel-wide screen becomes 800.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menuSkale : MonoBehaviour
{
	public void Start() {
		float left = guiTexture.pixelInset.x/800 * Screen.width;
		Rect x = guiTexture.pixelInset;
		x.x = left;
		guiTexture.pixelInset = x;

		float top = guiTexture.pixelInset.y/480 * Screen.height;
		Rect y = guiTexture.pixelInset;
		y.y = top;
		guiTexture.pixelInset = y;

		float width = guiTexture.pixelInset.width/800 * Screen.width;
		Rect z = guiTexture.pixelInset;
		z.width = width;
		guiTexture.pixelInset = z;

		float height = guiTexture.pixelInset.height/480 * Screen.height;
		Rect w = guiTexture.pixelInset;
		w.height = height;
		guiTexture.pixelInset = w;
	}
}
