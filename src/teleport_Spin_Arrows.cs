/*
 * Turns this object backwards about its local x axis at 10 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class teleport_Spin_Arrows : MonoBehaviour
{
    public virtual void Update()
    {
        transform.Rotate(-Time.deltaTime * 10f, 0, 0);
    }
}
