/*
 * Serializable record of a position, its creation time and a line-break flag.
 */
using UnityEngine;

[System.Serializable]
public class Point {
	public float timeCreated;
	public Vector3 position;
	public bool lineBreak = false;
}
