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
	}
}
