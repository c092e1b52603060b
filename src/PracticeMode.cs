using UnityEngine;
using UnityEngine.UI;
using ZALVIRA;

public class PracticeMode : SwitchPerfs
{
	public GameObject NotUnlockedTarget;

	void Start ()
	{
		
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
