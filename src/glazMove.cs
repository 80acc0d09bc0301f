/*
 * Moves this object around a fixed starting point by a small fraction of the position of the
 * object tagged "boll", so it follows that object's motion on a reduced scale.
 */
using System;
using UnityEngine;

[Serializable]
public class glazMove : MonoBehaviour
{
    public GameObject bollObj;
    public float startPosX;
    public float startPosY;
    public float coffX;
    public float coffY;

    public glazMove()
    {
        startPosX = 13.7F;
        startPosY = -14.1F;
        coffX = 0.015F;
        coffY = -0.03F;
    }

    public virtual void Start()
    {
        // FindWithTag returns a single object, so only one tagged object is followed.
        bollObj = GameObject.FindWithTag("boll");
    }

    public virtual void Update()
    {
        // For example, a boll at x = 100 gives 13.7 + 100 × 0.015 = 15.2.
        float posX = startPosX + (bollObj.transform.position.x * coffX);
        Vector3 posForX = transform.position;
        posForX.x = posX;
        transform.position = posForX;
        // Because coffY is negative, this object rises as the boll rises: a boll at y = 10 gives
        // -14.1 + 0.3 = -13.8.
        float posY = startPosY - (bollObj.transform.position.y * coffY);
        Vector3 posForY = transform.position;
        posForY.y = posY;
        transform.position = posForY;
    }
}
