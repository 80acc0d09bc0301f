/*
 * While a collider stays in the trigger, pushes objects tagged boll or bollOthe along this
 * object's up direction with force 27.
 */
using UnityEngine;

[System.Serializable]
public class vozduh : MonoBehaviour
{
	public int vingVelosity;
	public vozduh() {
		vingVelosity = 27;
	}
	public void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag=="boll" || other.gameObject.tag=="bollOthe")
			other.gameObject.rigidbody.AddForce(transform.up * vingVelosity);
	}
	public void Update() {}
}
