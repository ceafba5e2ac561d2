/*
 * Holds a pair of 2D min and max corners, both zero by default.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	public Vector2 min, max;

	public Boundary ()
	{
		min = Vector2.zero;
		max = Vector2.zero;
	}
}
