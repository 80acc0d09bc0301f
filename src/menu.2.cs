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

[System.Serializable]
public class menuZaborPos : MonoBehaviour
{
	private Vector2 scale = new Vector2(1.0F, 1.0F);
	private Vector2 pivotPoint;
	public float wScale;
	public float hScale;
	public menuZaborPos() {}
	public void Start() {
		float widthModel = Screen.width;
		float hightModel = Screen.height;
		wScale = widthModel / 800.0F;
		hScale = hightModel / 480.0F;
		scale = new Vector2(wScale, hScale);
		// Only the x coordinate is scaled by the width ratio; y and z stay as placed.
		float xx = transform.position.x * scale.x;
		Vector3 v = transform.position;
		v.x = xx;
		transform.position = v;
	}
}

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
		// The offset is always added to the start position captured in Start, so the jitter never
		// drifts away from it.
		transform.position = position + Vector3.Scale(SmoothRandom.GetVector3(speed), range);
	}
}

[System.Serializable]
public class randomSpheraViev : MonoBehaviour
{
	public Material[] sphereMaterial;
	public randomSpheraViev() {}
	public void Start() {
		// The saved index must lie within sphereMaterial; when no setting is saved the index is 0,
		// so the array needs at least one entry.
		transform.renderer.material = sphereMaterial[PlayerPrefs.GetInt("bollTexture")];
	}
}

[System.Serializable]
public class scaleWorld : MonoBehaviour
{
	public scaleWorld() {}
	public void Awake() {}	
	
	public void Update() 
	{
	}
}

[System.Serializable]
public class UserData
{
	public DemoData _iUser;
	public UserData()
	{
		_iUser = new DemoData();
	}
}

[System.Serializable]
public class vozduh : MonoBehaviour
{
	public int vingVelosity;
	public vozduh() {
		vingVelosity = 27;
	}
	public void OnTriggerStay(Collider other)
	{
		// Only balls tagged "boll" or "bollOthe" are pushed, every physics step they stay inside
		// the trigger.
		if (other.gameObject.tag=="boll" || other.gameObject.tag=="bollOthe")
			other.gameObject.rigidbody.AddForce(transform.up * vingVelosity);
	}
	public void Update() {}
}
