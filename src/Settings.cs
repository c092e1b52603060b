/*
 * An animated settings popup. Show pauses the scene workflow with manageResume turned off.
 * IsHidden completes the hide: it deactivates the popup, restores manageResume and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Settings : PopupBase
{

	Animator theAnimator;

	void Awake()
	{
		theAnimator=GetComponent<Animator>();
	}

	public void Show()
	{
		AppManagers.Scene().manageResume=false;

		gameObject.SetActive(true);	
		theAnimator.speed=1;
		theAnimator.Play("Settings_Show");
		AppManagers.Scene().PauseWorkflow(true);
	}
	
	public void Hide()
	{
             theAnimator.Play("Settings_Hide");
	}
	
	
	public void IsHidden()
	{


		gameObject.SetActive(false);
		AppManagers.Scene().manageResume=true;
		AppManagers.Scene().PauseWorkflow(false);
	}

	public void HideHowToPlay()
	{

		// Resumes only when settings is closed, so closing how-to-play over open settings keeps
		// the game paused.
		if(!gameObject.activeSelf)
		{
			AppManagers.Scene().manageResume=true;
			AppManagers.Scene().PauseWorkflow(false);
		}
	}

	public override void DoLeave()
	{
		Hide();
	}




}
