using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves back and forth between its position and its position plus deltaEndPos.
/// </summary>
public class Door : Item
{
	public Vector3 deltaEndPos;
	public float duration = 1f;

	// Start, not Awake, so the delta ItemDescriber.Build sets on a new copy is the one used.
	void Start()
	{
		if (deltaEndPos != Vector3.zero)
		{
			transform.DOLocalMove(transform.localPosition + deltaEndPos, duration).SetLoops(-1, LoopType.Yoyo);
		}
	}

	void OnDestroy()
	{
		transform.DOKill();
	}
}
