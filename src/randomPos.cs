/*
 * Each frame, sets the position to its Start position plus a SmoothRandom.GetVector3 offset,
 * scaled per axis by range.
 */
using UnityEngine;

[System.Serializable]
public class randomPos : MonoBehaviour
{
	public float speed;
	public Vector3 range;
	private Perlin noise;
	private Vector3 position;
	public randomPos() {
		speed = 1.0F;
		range = new Vector3(1.0F, 1.0F, 1.0F);
		noise = new Perlin();
	}
	public void Start() {
		position = transform.position; 
	}
	public void Update() {
		transform.position = position + Vector3.Scale(SmoothRandom.GetVector3(speed), range);
	}
}
