/*
 * Zooms a camera from a two-finger pinch and the mouse wheel by moving a target value. The target
 * is clamped to the min–max range of the camera's mode, and orthographicSize or fieldOfView closes
 * 10% of the gap to it each frame. With managePan the camera's pitch follows the zoom, from
 * PanAngleMin at the smallest value to PanAngleMax at the largest.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	public Camera targetCamera;

	public float perspectiveZoomSpeed = 25f;

	public float orthoZoomSpeed = 25f;

	public bool enableWheel = true;

	public float orthographicSizeMin = 15f;

	public float orthographicSizeMax = 36f;

	public float perspectiveFovMin = 15f;

	public float perspectiveFovMax = 36f;

	public bool managePan;

	public int PanAngleMin = 35;

	public int PanAngleMax = 85;

	protected float targetVal;

	private void Update()
	{
		// Zero means not yet seeded. The seed comes from orthographicSize, or fieldOfView for a
		// perspective camera, and the clamp below brings it into range.
		if (this.targetVal == 0f)
		{
			this.targetVal = this.targetCamera.orthographic ? this.targetCamera.orthographicSize : this.targetCamera.fieldOfView;
		}
		if (Input.touchCount == 2)
		{
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			// The previous finger gap minus the current one: spreading from 200 to 240 pixels
			// gives −40, which lowers the target and zooms in.
			float deltaMagnitudeDiff = prevTouchDeltaMag - (touchZero.position - touchOne.position).magnitude;
			if (this.targetCamera.orthographic)
			{
				this.targetVal += deltaMagnitudeDiff * this.orthoZoomSpeed * Time.deltaTime;
			}
			else
			{
				this.targetVal += deltaMagnitudeDiff * this.perspectiveZoomSpeed * Time.deltaTime;
			}
		}
		if (this.enableWheel)
		{
			// Scrolling up lowers the target. This line uses orthoZoomSpeed for both camera modes.
			this.targetVal -= Input.GetAxis("Mouse ScrollWheel") * this.orthoZoomSpeed * Time.deltaTime * 50f;
		}
		if (this.targetCamera.orthographic && this.targetVal != 0f)
		{
			this.targetVal = Mathf.Clamp(this.targetVal, this.orthographicSizeMin, this.orthographicSizeMax);
			// Easing example: a size of 20 heading for a target of 30 moves to 21 this frame.
			this.targetCamera.orthographicSize = Mathf.Lerp(this.targetCamera.orthographicSize, this.targetVal, 0.1f);
			// Fraction of the way through the range: with 15 to 36, a size of 25.5 gives 0.5,
			// which is pitch 60 with the default angles.
			float t = (this.targetCamera.orthographicSize - this.orthographicSizeMin) / (this.orthographicSizeMax - this.orthographicSizeMin);
			if (this.managePan)
			{
				// Only pitch is replaced, and yaw and roll are kept.
				this.targetCamera.transform.eulerAngles = new Vector3(Mathf.Lerp(this.PanAngleMin, this.PanAngleMax, t), this.targetCamera.transform.eulerAngles.y, this.targetCamera.transform.eulerAngles.z);
			}
		}
		if (!this.targetCamera.orthographic && this.targetVal != 0f)
		{
			this.targetVal = Mathf.Clamp(this.targetVal, this.perspectiveFovMin, this.perspectiveFovMax);
			this.targetCamera.fieldOfView = Mathf.Lerp(this.targetCamera.fieldOfView, this.targetVal, 0.1f);
			float t2 = (this.targetCamera.fieldOfView - this.perspectiveFovMin) / (this.perspectiveFovMax - this.perspectiveFovMin);
			if (this.managePan)
			{
				this.targetCamera.transform.eulerAngles = new Vector3(Mathf.Lerp(this.PanAngleMin, this.PanAngleMax, t2), this.targetCamera.transform.eulerAngles.y, this.targetCamera.transform.eulerAngles.z);
			}
		}
	}
}
