/*
 * At Start, picks the day or night material from GameManager.opt_nighttime and stops this object's
 * colliders, children's included, from colliding with the camera collider. Crates and cones are
 * also moved to layer 17.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class swapMatNight : MonoBehaviour
{
    public Material day;

    public Material night;

    public virtual void Start()
    {
        swap();
        // The Crate layer change happens only when this object has its own collider.
        if (collider)
        {
            Physics.IgnoreCollision(collider, GameManager.gTimer.camCollider);
            if (name == "Crate") gameObject.layer = 17;
        }
        // GetComponentsInChildren also returns this object's own collider, so that collider is
        // ignored a second time here.
        object obj = GetComponentsInChildren(typeof(Collider));
        Collider col;
        System.Collections.IEnumerator iter = UnityRuntimeServices.GetEnumerator(obj);
        while (iter.MoveNext())
        {
            col = (Collider)(RuntimeServices.Coerce(iter.Current, typeof(Collider)));
            Physics.IgnoreCollision(col, GameManager.gTimer.camCollider);
            UnityRuntimeServices.Update(iter, col);
            // For a Cone, the object holding each collider is moved to layer 17, not just this
            // object.
            if (name == "Cone")
            {
                col.gameObject.layer = 17;
                UnityRuntimeServices.Update(iter, col);
            }
        }
    }

    public virtual void swap()
    {
        // Only 1 selects the night material; 0 or any other value gives day.
        int tempNum = GameManager.opt_nighttime;
        if (tempNum == 0) renderer.material = day;
        else if (tempNum == 1) renderer.material = night;
        else renderer.material = day;
    }
}
