/*
 * At start, fills this object's Text with one randomly chosen end line whose min–max band contains
 * the world's progress as a percentage. If no band matches, the text is left unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class EndLines:MonoBehaviour
{

	[Serializable]
	public struct EndLine
	{
		
		public float min;
		public float max;
		[Multiline]
		public string text;
		
		
	}

	public EndLine[] endlines;

	void Start()
	{
		Text text=GetComponent<Text>();

		float progress=((PlayerManager)AppManagers.Player()).world.GetProgress()*100;

		List<EndLine> choices=new List<EndLine>();

		foreach (EndLine e in endlines) {
			// Both bounds are strict, so a line with min 40 and max 60 is skipped when progress is
			// exactly 40.
			if(e.min<progress && e.max>progress){
				choices.Add(e);
			}
		}

		if(choices.Count>0){
		text.text=choices[UnityEngine.Random.Range(0,choices.Count)].text;
	}
	}



}
