/*
 * Value type holding a gesture's kind, start point and direction vector.
 */
using UnityEngine;

public struct Gesture
{
	public GestureType type;

	public Vector2 start;

	public Vector2 direction;

	public Gesture(GestureType type, Vector2 start, Vector2 direction)
	{
		this.type = type;
		this.start = start;
		this.direction = direction;
	}
}
