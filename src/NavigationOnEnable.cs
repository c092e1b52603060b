/*
 * Moves UI selection as this object turns on and off. On enable, it remembers the current
 * selection and, after a delay, selects focusTargetOn. On disable, it selects focusTargetOff if
 * that is active, or else the remembered object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZALVIRA;
using System.Collections;

public class NavigationOnEnable : MonoBehaviour
{



	public Button focusTargetOn;
	public Button focusTargetOff;


	GameObject previousTarget;

	void OnEnable()
	{
		DoFocus();
	}

	void DoFocus()
	{
		if(focusTargetOn!=null && focusTargetOn.gameObject.activeSelf 
		   &&	EventSystem.current!=null)
		{
			// Recorded before the delayed focus, so OnDisable can hand selection back to it.
			previousTarget=EventSystem.current.currentSelectedGameObject;
              
			StartCoroutine("FocusDelay",focusTargetOn.gameObject);
		
		}
	}

	void OnDisable()
	{
		if(focusTargetOff!=null && focusTargetOff.gameObject.activeSelf 
		   &&	EventSystem.current!=null)
		{
		
			DoFocus(focusTargetOff.gameObject);
		}
		else if(previousTarget!=null && EventSystem.current!=null)
		{
			
		DoFocus(previousTarget);
		}
	}

	void DoFocus(GameObject go)
	{
		// Activates the target before selecting it and also makes it the first selected object.
		go.SetActive(true);
		EventSystem.current.SetSelectedGameObject(go,null);
		EventSystem.current.firstSelectedGameObject=go;
	}

	IEnumerator FocusDelay(GameObject go)
	{
		// Skipped when go is already selected. Otherwise selection is cleared, then set after
		// waiting one second through Tools.WaitForRealTime.
		if(EventSystem.current.currentSelectedGameObject!=go)
		{
			EventSystem.current.SetSelectedGameObject(null);
			yield return Tools.WaitForRealTime(1f);
			DoFocus(go);
		}
	}
}
