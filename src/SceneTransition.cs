/*
 * Base Play ignores both arguments, never calls action, and returns duration.
 */
using DG.Tweening;
using UnityEngine;

public class SceneTransition : MonoBehaviour
{
	public float duration;

	public virtual float Play(bool fadeIn, TweenCallback action = null)
	{
		return this.duration;
	}
}
