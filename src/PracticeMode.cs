using UnityEngine;
using UnityEngine.UI;
using ZALVIRA;

public class PracticeMode : SwitchPerfs
{
	public GameObject NotUnlockedTarget;

	void Start ()
	{
		
		// This Start hides SwitchPerfs.Start, so the label is read here too.
		text = GetComponentInChildren<Text>();
		label = text.text;
		RefreshText();
		GetComponent<Button>().onClick.AddListener(()=>{
			// Locked practice opens NotUnlockedTarget instead of toggling.
			if(!((MyAppManagers) SingletonPersist<AppManagers>.Instance).PracticeIsEnabled())
			{
				NotUnlockedTarget.SetActive(true);
			}
			else DoSwitch();
			});

	}

}
