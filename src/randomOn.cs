/*
 * Waits a random 3 to 9 seconds, hands the object to physics, then destroys it 15 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class randomOn : MonoBehaviour
{
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 10));
        transform.rigidbody.isKinematic = false;
        Destroy(gameObject, 15);
    }
}
