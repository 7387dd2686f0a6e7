/*
 * Turns this object about its local x axis at 60 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class teleport_Spin_MIddle : MonoBehaviour
{
    public virtual void Update()
    {
        transform.Rotate(Time.deltaTime * 60f, 0, 0);
    }
}
