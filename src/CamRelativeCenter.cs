/*
 * Moves a camera by mouse or single-touch drag, with a drift after release, or orbits it around
 * lookAt when one is set. Each frame Update lets ManageDrag fill translation from the pointer,
 * scales it while a drag is live, and applies it to the local position. Movement stays inside a
 * square of half-width ScrollArea on x and z. dragStarted and dragOrigin carry the drag state
 * between frames, and ResetDrag clears them.
 */
using System;
using UnityEngine;

public class CamRelativeCenter : MonoBehaviour
{
	public GameObject lookAt;

	protected Vector3 dragOrigin;

	protected bool dragStarted;

	public bool enableDrag = true;

	public float dragSpeed = 0.2f;

	public float ScrollSpeed = 10f;

	public float ScrollArea = 100f;

	public float zoomFactor = 10f;

	public float testResolution = 735f;

	protected Vector3 translation = Vector3.zero;

	protected Vector3 target = Vector3.zero;

	private void Start()
	{
		this.ResetDrag();
		if (this.lookAt != null)
		{
			base.transform.LookAt(this.lookAt.transform.position);
		}
	}

	private void Update()
	{
		if (this.enableDrag)
		{
			this.ManageDrag();
			if (this.translation != Vector3.zero)
			{
				if (this.dragStarted)
				{
					// Scaling applies only to a live drag. The step is multiplied by
					// orthographicSize × zoomFactor and by testResolution ÷ Screen.width, so size
					// 20, factor 10 and a 1470-pixel screen give 200 × 0.5 = 100.
					this.ApplyZoomPonderation();
					this.ApplyResolutionPonderation();
				}
				else
				{
					// After release the last scaled step is divided by 1.1 each frame, so the
					// motion drifts and fades out.
					this.translation /= 1.1f;
				}
				if (this.lookAt == null)
				{
					this.target = base.transform.localPosition + this.translation;
					// The test uses the would-be position, so an axis stops short of the edge
					// instead of crossing it while the other axis keeps moving.
					if (Math.Abs(this.target.x) > this.ScrollArea)
					{
						this.translation.x = 0f;
					}
					if (Math.Abs(this.target.z) > this.ScrollArea)
					{
						this.translation.z = 0f;
					}
					base.transform.localPosition += this.translation;
				}
			}
		}
	}

	private void ApplyZoomPonderation()
	{
		float ponderator = Camera.main.orthographicSize * this.zoomFactor;
		this.translation *= ponderator;
	}

	private void ApplyResolutionPonderation()
	{
		float ponderator = this.testResolution / Screen.width;
		this.translation *= ponderator;
	}

	private void ResetDrag()
	{
		this.dragStarted = false;
		this.dragOrigin = Vector3.zero;
	}

	private void ManageDrag()
	{
		// Two or more touches cancel any drag and any drift.
		if (Input.touchCount > 1)
		{
			this.translation = Vector3.zero;
			this.ResetDrag();
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			// A press over UI records no origin, so holding and moving from it starts no drag.
			if (ZALVIRA.Tools.IsUserTouchingUI())
			{
				Debug.Log("User touching UI");
				return;
			}
			this.dragOrigin = Input.mousePosition;
			return;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			this.ResetDrag();
			return;
		}
		else
		{
			if (!Input.GetMouseButton(0))
			{
				return;
			}
			// Cleared on every held frame so only this frame's pointer motion is applied.
			this.translation = Vector3.zero;
			// A drag begins once the pointer leaves a recorded press point and continues until
			// release.
			if ((this.dragOrigin != Vector3.zero && this.dragOrigin != Input.mousePosition) || this.dragStarted)
			{
				this.dragStarted = true;
				if (this.lookAt == null)
				{
					this.translation -= new Vector3(Input.GetAxis("Mouse X") * this.dragSpeed * Time.deltaTime, 0f, Input.GetAxis("Mouse Y") * this.dragSpeed * Time.deltaTime);
				}
				else
				{
					// With a target, the drag orbits it instead: vertical motion tilts about the
					// camera's right axis and horizontal motion turns about its up axis, while
					// translation stays zero.
					base.transform.RotateAround(this.lookAt.transform.position, -base.transform.right, Input.GetAxis("Mouse Y") * this.dragSpeed * Time.deltaTime);
					base.transform.RotateAround(this.lookAt.transform.position, base.transform.up, Input.GetAxis("Mouse X") * this.dragSpeed * Time.deltaTime);
				}
			}
			return;
		}
	}
}
