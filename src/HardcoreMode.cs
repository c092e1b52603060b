using UnityEngine;
using UnityEngine.UI;
using ZALVIRA;

public class HardcoreMode :SwitchPerfs
{


	void Start()
	{
		// This Start hides SwitchPerfs.Start, so the label is read here too.
		text = GetComponentInChildren<Text>();
		label = text.text;
		RefreshText();

		// When the mode is unavailable the saved preference is forced off and the toggle hidden.
		if( !((MyAppManagers) SingletonPersist<AppManagers>.Instance).HardcoreModeIsEnabled() )
		{
			gameObject.SetActive(false);
			PlayerPrefs.SetInt(perfName,0);
		}

		GetComponent<Button>().onClick.AddListener(()=>{   DoSwitch();  });
		
	}
}
