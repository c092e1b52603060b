/*
 * Shows one randomly chosen line at start; Range's integer upper bound is exclusive, so the index
 * stays below Length.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class LoadingLines : MonoBehaviour
{
	[Multiline]
	public string[] lines;
	
	Text text;

	void Start ()
	{
		text=GetComponent<Text>();
		text.text=lines[UnityEngine.Random.Range(0,lines.Length)];

	}
}
