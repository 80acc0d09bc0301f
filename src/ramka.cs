using UnityEngine;

[System.Serializable]
public class ramka : MonoBehaviour
{
	public ramka() {}
	public void Start() {
		int srceenWidth = Screen.width;
		Rect wid = transform.guiTexture.pixelInset;
		wid.width = srceenWidth;
		transform.guiTexture.pixelInset = wid;
		int srceenHeight = Screen.height;
		Rect hei = transform.guiTexture.pixelInset;
		hei.height = srceenHeight;
		transform.guiTexture.pixelInset = hei;
	}
}
