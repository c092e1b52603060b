using UnityEngine;

/// <summary>
/// Listed in AppManagers.UI().CurrentPopups while enabled, so the back key can leave it.
/// </summary>
public class PopupBase : MonoBehaviour
{
	protected void OnEnable()
	{
		AppManagers.UI().CurrentPopups.Add(this);
	}

	protected void OnDisable()
	{
		// The managers may already be gone when everything is torn down.
		if(AppManagers.Instance != null)
		{
			AppManagers.UI().CurrentPopups.Remove(this);
		}
	}

	public virtual void DoLeave()
	{
		gameObject.SetActive(false);
	}
}
