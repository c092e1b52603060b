using DG.Tweening;
using UnityEngine;

public class CamPivotRotation : MonoBehaviour
{
	/// <summary>
	/// Start adds 90, so the first target is 135 degrees.
	/// </summary>
	private float actualTarget = 45f;

	private void Start()
	{
		this.LeftRotation();
	}

	public void LeftRotation()
	{
		this.actualTarget += 90f;
		this.DoRotate();
	}

	public void RightRotation()
	{
		this.actualTarget -= 90f;
		this.DoRotate();
	}

	private void DoRotate()
	{
		// A new turn replaces the running one and goes on from where the pivot is.
		base.transform.DOKill(false);
		Vector3 euler = base.transform.localEulerAngles;
		euler.y = this.actualTarget;
		base.transform.DOLocalRotate(euler, 0.5f);
	}
}
