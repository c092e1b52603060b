/*
 * Serializable settings for one DOTween sequence that moves, rotates, scales and recolours a
 * GameObject relative to where it stood when first tweened. DoTween captures that baseline once
 * through Init and snaps each flagged property to its start value. All tweens then run in parallel
 * from time zero with a shared duration and ease. Loops, delay, update mode and the completion
 * callback are applied last.
 */
using System;
using DG.Tweening;
using ZALVIRA;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SimpleTweenDescriber
{
	public float duration = 1f;

	public Ease ease = Ease.Linear;

	public bool ignoreTimeScale = true;

	public UpdateType updatetype;

	public LoopType loopType = LoopType.Incremental;

	public int nbLoop;

	public float waitTime;

	[Header("DoRotate")]
	public bool doRotate;

	public Vector3 fromDecalRotation = Vector3.zero;

	public Vector3 toDecalRotation = Vector3.zero;

	[Header("DoMove")]
	public bool doMove;

	public Vector3 fromDecalPosition = Vector3.zero;

	public Vector3 toDecalPosition = Vector3.zero;

	[Header("DoScale")]
	public bool doScale;

	public Vector3 fromDecalScale;

	public Vector3 toDecalScale;

	[Header("DoColor")]
	public bool doColor;

	public Color fromColor = Color.white;

	public Color toColor = Color.white;

	protected bool needInit = true;

	protected Vector3 initPos;

	protected Vector3 initRot;

	protected Vector3 initScale;

	/// <summary>
	/// Runs only on the first DoTween, so later calls reuse that baseline even if the object has
	/// moved since.
	/// </summary>
	protected void Init(GameObject go)
	{
		this.needInit = false;
		this.initPos = go.transform.localPosition;
		this.initRot = go.transform.localRotation.eulerAngles;
		this.initScale = go.transform.localScale;
	}

	/// <summary>
	/// Tweens each flagged property, with the describer's ease, from the start offset by its from
	/// value to the start offset by its to value, and calls onComplete at the end.
	/// </summary>
	public Sequence DoTween(GameObject go, TweenCallback onComplete)
	{
		if (this.needInit)
		{
			this.Init(go);
		}
		Transform t = go.transform;
		// The interval makes the sequence last duration even with no property on.
		Sequence sequence = DOTween.Sequence();
		sequence.AppendInterval(this.duration);
		if (this.doMove)
		{
			// Snapping before inserting makes every play restart from the start offset.
			t.localPosition = this.initPos + this.fromDecalPosition;
			sequence.Insert(0f, t.DOLocalMove(this.initPos + this.toDecalPosition, this.duration).SetEase(this.ease));
		}
		if (this.doRotate)
		{
			t.localEulerAngles = this.initRot + this.fromDecalRotation;
			sequence.Insert(0f, t.DOLocalRotate(this.initRot + this.toDecalRotation, this.duration).SetEase(this.ease));
		}
		if (this.doScale)
		{
			// Offsets add to the scale, so a baseline of 1 with a from value of −1 starts at 0.
			t.localScale = this.initScale + this.fromDecalScale;
			sequence.Insert(0f, t.DOScale(this.initScale + this.toDecalScale, this.duration).SetEase(this.ease));
		}
		Graphic graphic = go.GetComponent<Graphic>();
		if (this.doColor && graphic != null)
		{
			// Colours are absolute values, not offsets, and are skipped when the object has no
			// Graphic.
			graphic.color = this.fromColor;
			sequence.Insert(0f, graphic.DOColor(this.toColor, this.duration).SetEase(this.ease));
		}
		// nbLoop 0 plays once.
		if (this.nbLoop != 0)
		{
			// A count of −1 loops forever, and then onComplete is never called.
			sequence.SetLoops(this.nbLoop, this.loopType);
		}
		sequence.SetDelay(this.waitTime).SetUpdate(this.updatetype, this.ignoreTimeScale).OnComplete(onComplete);
		return sequence;
	}
}
