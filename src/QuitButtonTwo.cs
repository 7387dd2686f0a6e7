/*
 * Quits the application when this object's collider is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class QuitButtonTwo : MonoBehaviour
{
    public virtual void OnMouseDown() => Application.Quit();
}
