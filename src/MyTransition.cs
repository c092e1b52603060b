/*
 * Slides this object between the begin and end local positions with DOTween as a scene transition,
 * and deactivates it once the outward slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using ZALVIRA;


public class MyTransition : SceneTransition

{


	public Vector3 begin;
	public Vector3 end;

	public Ease easeIn;
	public Ease easeOut;
	public float durationOut;

	/// <summary>
	/// Fade-in goes from begin to end over duration and runs action directly. Fade-out goes from
	/// end to begin over durationOut, then CallBack hides the object before running action. Both
	/// return duration.
	/// </summary>
	public override float Play (bool fadeIn,TweenCallback action= null)
	{
		gameObject.SetActive(true);
		// Kills any running tween first, so a new slide doesn't fight an unfinished one.
		transform.DOKill();
		if(fadeIn) 
		{
			transform.localPosition=begin;

			transform.DOLocalMove(end,duration).SetEase(easeIn).SetUpdate(true).OnComplete(action);

		}
		else
		{

			transform.localPosition=end;
				
			transform.DOLocalMove(begin,durationOut).SetEase(easeOut).SetUpdate(true).OnComplete(()=>{CallBack(action);});

		}

		return duration;
	}

	public void CallBack(TweenCallback action)
	{
		gameObject.SetActive(false);
		
		if(action!=null) action();
	}
}
