/*
 * Each time it is enabled, deactivates this object when practice mode equals hideIfPractice: when
 * set, it hides in practice; when cleared, it hides outside practice.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideIfPractice : MonoBehaviour
{

	public bool hideIfPractice=true;

	void OnEnable () {
		if((hideIfPractice && ((PlayerManager) AppManagers.Player()).practiceMode)
		   || (!hideIfPractice && !((PlayerManager) AppManagers.Player()).practiceMode))
		{
			gameObject.SetActive(false);
		}
	}

}
