/*
 * On Start, scales only the object's x position by screen width over 800. wScale and hScale keep
 * both ratios, but y stays unchanged.
 */
using UnityEngine;

[System.Serializable]
public class menuZaborPos : MonoBehaviour
{
	private Vector2 scale = new Vector2(1.0F, 1.0F);
	private Vector2 pivotPoint;
	public float wScale;
	public float hScale;
	public void Start() {
		float widthModel = Screen.width;
		float heightModel = Screen.height;
		wScale = widthModel / 800.0F;
		hScale = heightModel / 480.0F;
		scale = new Vector2(wScale, hScale);
		float xx = transform.position.x * scale.x;
		Vector3 v = transform.position;
		v.x = xx;
		transform.position = v;
	}
}
