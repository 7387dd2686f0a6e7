/*
 * Shows the over texture on this object's GUITexture while the mouse is over it, and the normal
 * texture otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonStates : MonoBehaviour
{
    public Texture normal;

    public Texture over;

    public virtual void OnMouseEnter() => guiTexture.texture = over;

    public virtual void OnMouseExit() => guiTexture.texture = normal;
}
