/*
 * Turns a button into a toggle for an integer preference stored under perfName. A value of 1 reads
 * as on, and defaultValue applies until the preference is first set. Each click flips the stored
 * value, refreshes the music volume for the MUSIC_ON key, and redraws the state: on/off images
 * when both are assigned, otherwise a suffix on the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchPerfs : MonoBehaviour {
	public string perfName;
    protected Text text;
    protected string label;
    public bool defaultValue;
	public UnityEngine.UI.Image imageOn;
	public UnityEngine.UI.Image imageOff;


	void Start () {
        text = GetComponentInChildren<Text>();
        // The original label is kept once, so each refresh rebuilds the text from it instead of
        // stacking " (ON)" and " (OFF)" suffixes.
        label = text.text;
        RefreshText();
        this.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            DoSwitch();
        });
	}

    protected void DoSwitch()
    {
        bool oldVal = PlayerPrefs.GetInt(perfName, defaultValue ? 1 : 0) == 1;
        PlayerPrefs.SetInt(perfName, oldVal ? 0 : 1);

        if (perfName == "MUSIC_ON")
        {
            ZALVIRA.SingletonPersist<AudioManagerBase>.Instance.RefreshMusicVolume();
        }
        RefreshText();
    }

    protected void RefreshText()
    {
		if (imageOn != null && imageOff != null)
		{
			if (PlayerPrefs.GetInt(perfName, defaultValue ? 1 : 0) == 1)
			{
				imageOn.gameObject.SetActive(true);
				imageOff.gameObject.SetActive(false);
			}
			else
			{
				imageOn.gameObject.SetActive(false);
				imageOff.gameObject.SetActive(true);
			}
		}
		else
		{
			text.text = label + (PlayerPrefs.GetInt(perfName, defaultValue ? 1 : 0) == 1 ? " (ON)" : " (OFF)");
		}
    }
}
