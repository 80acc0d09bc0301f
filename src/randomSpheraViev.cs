/*
 * Picks the sphere's material by the saved bollTexture value, using index 0 when it is unset.
 */
using UnityEngine;

[System.Serializable]
public class randomSpheraViev : MonoBehaviour
{
	public Material[] sphereMaterial;
	public void Start() {
		transform.renderer.material = sphereMaterial[PlayerPrefs.GetInt("bollTexture")];
	}
}
