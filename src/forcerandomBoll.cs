/*
 * On entering or staying in any collision, replaces the rigidbody's velocity with a straight-up
 * (0, 8, 0), which is (0, 4, 0) doubled.
 */
using System;
using UnityEngine;

[Serializable]
public class forcerandomBoll : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        rigidbody.velocity = new Vector3(0F, 4F, 0F);
        rigidbody.velocity = (rigidbody.velocity * 2F);
    }

    public virtual void OnCollisionStay()
    {
        rigidbody.velocity = new Vector3(0F, 4F, 0F);
        rigidbody.velocity = (rigidbody.velocity * 2F);
    }
}
