using System;
using DG.Tweening;
using ZALVIRA;
using UnityEngine;

/// <summary>
/// Tween settings per object. The doRotate, doMove, doScale and doColor flags switch each property
/// on.
/// </summary>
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

	/// <summary>
	/// No initializer, so both scale fields start at zero.
	/// </summary>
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
	/// Records the starting local transform once. needInit false marks it as taken.
	/// </summary>
	protected void Init(GameObject go)
	{
		this.needInit = false;
		this.initPos = go.transform.localPosition;
		this.initRot = go.transform.localRotation.eulerAngles;
		this.initScale = go.transform.localScale;
	}
}
