using DG.Tweening;
using UnityEngine;

/// <summary>
/// A short move of the local position by delta and back, from where the object started.
/// </summary>
public class LocalMoveTween : MonoBehaviour
{
	public Vector3 delta;

	public float duration = 0.3f;

	private Vector3 startPos;

	private Tween tween;

	private void Awake()
	{
		this.startPos = base.transform.localPosition;
	}

	/// <summary>
	/// Without restart a running move is left to finish; with it the move starts again.
	/// </summary>
	public void DoTween(bool restart)
	{
		if (this.tween != null && this.tween.IsActive())
		{
			if (!restart)
			{
				return;
			}
			this.tween.Kill(false);
		}
		base.transform.localPosition = this.startPos;
		this.tween = base.transform.DOLocalMove(this.startPos + this.delta, this.duration).SetLoops(2, LoopType.Yoyo);
	}
}
