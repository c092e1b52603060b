/*
 * Switches the main screens between title, in-game UI, end of level and settings, and gives its
 * transition to the UI manager on Awake. Enabling it outside play counts title visits, may show
 * the rate prompt and plays title music. BeginLevel stops that music and shows a first-play screen
 * once, pausing the workflow.
 */
using ZALVIRA;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class UI : MonoBehaviour
{


	public RectTransform title;
	public RectTransform titleTV;
	public RectTransform gameUI;

	public Settings settings;



	public UIEndLevel endLevel;
	public UIEndLevel endlevelTV;

	public CommunicationWindow popup;
	
	public Image rate;
	public Image firstPlay;
	
	public Text promocodeInput;

	public MyTransition transition;
    private AudioSource titleMusic;

    /// <summary>
    /// Starts on the title screen, with the game UI, end screen and settings hidden.
    /// </summary>
    void Awake () 
	{
		title.gameObject.SetActive(true);
		endLevel.gameObject.SetActive(false);
		
		gameUI.gameObject.SetActive(false);
		settings.gameObject.SetActive(false);
		titleMusic=title.GetComponent<AudioSource>();
		AppManagers.UI().theTransition=transition;
		RefreshFeatures();
	}

	public void BatchRestore()
	{

		if(SingletonPersist<PurchaseManagerBase>.Instance.enablePurchasesAPI)
		{

			SingletonPersist<PurchaseManagerBase>.Instance.Restore();

		}



	}

	public void BatchPromocode()
	{

	}
	public void RefreshFeatures()
	{

	}

	void OnEnable()
	{
        if (!((PlayerManager)AppManagers.Player()).isPlaying)
        {
            // The count is saved right away, so it still grows across sessions that quit without
            // saving.
            PlayerPrefs.SetInt("totalTitle", PlayerPrefs.GetInt("totalTitle") + 1);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("hasRated") != 1)
            {
                // Exact matches, so the prompt appears only on visits 10 and 40; visit 11 shows
                // nothing.
                if (PlayerPrefs.GetInt("totalTitle") == 10 || PlayerPrefs.GetInt("totalTitle") == 40)
                    rate.gameObject.SetActive(true);
            }

            SingletonPersist < AudioManagerBase>.Instance.PlayMusic(titleMusic);
        }
	}
	
	public void BeginLevel()
	{
        AppManagers.Audio().StopMusic(titleMusic);
		
		gameUI.gameObject.SetActive(true);
		title.gameObject.SetActive(false);

		// A missing key defaults to 1, so the first-play screen shows on the first level, and the
		// key is then saved as 0 so it doesn't show again.
		if(PlayerPrefs.GetInt("firstPlay",1)==1)
		{
			PlayerPrefs.SetInt("firstPlay",0);
            PlayerPrefs.Save();
			firstPlay.gameObject.SetActive(true); 
            AppManagers.Scene().PauseWorkflow(true);
		}


	}
	
	public void EndLevel()
	{

		
		gameUI.gameObject.SetActive(false);

			endLevel.gameObject.SetActive(true);


	}
	
	/// <summary>
	/// A new best shows the same end screen as a normal end.
	/// </summary>
	public void NewBest()
	{
		EndLevel();
	}



	public void Settings()
	{
		// Acts as a toggle: hides settings when they are open, otherwise shows them.
		if(settings.gameObject.activeSelf)
		{
			settings.Hide();
		}
		else
		{
			settings.Show();
		}
	}


}
