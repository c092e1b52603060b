/*
 * Shows one cross-promotion banner. Start downloads a JSON game list, picks the first eligible
 * entry and downloads its picture. TextureToImage then turns the picture into a square sprite,
 * shows the zone and wires the button to the store link. The static allreadyShow flag stops a
 * repeat within a run, and a per-title PlayerPrefs key stops one across runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZALVIRA;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class HomeAdSystem : MonoBehaviour
{
	public Transform homeAdZone;

	public string GameJsonUri = "https://featured-games.example/featuredGames/games.json";

	public Image picture;

	public Button button;

	public static bool allreadyShow;

	public bool testing;

	private JSONNode actualgame;

	private string marketTarget;

	private IEnumerator Start()
	{
		this.marketTarget = "playstore";
		if (!HomeAdSystem.allreadyShow)
		{
			WWW www = new WWW(this.GameJsonUri);
			yield return www;
			if (www.error == null)
			{
				JSONNode node = JSONNode.Parse(www.text);
				if (node != null && node["games"] != null)
				{
					foreach (JSONNode entry in node["games"].AsArray)
					{
						// Eligible means not shown before (key value 0), marked featured, not this
						// app, not flagged testing, and with a non-empty link for marketTarget.
						// The testing field lifts the first and fourth checks.
						if (PlayerPrefs.GetInt("HomeAd_" + (string)entry["game"]["title"]) == 0 || this.testing)
						{
							if (entry["game"]["featured"].Value.Contains("yes") && entry["game"]["title"].Value != AppManagers.Prefs().appName)
							{
								if (!(entry["game"]["testing"].Value == "yes") || this.testing)
								{
									if (entry["game"]["links"][this.marketTarget].Value != null && entry["game"]["links"][this.marketTarget].Value != string.Empty)
									{
										WWW pictureStream = new WWW(entry["game"]["picture"]);
										yield return pictureStream;
										// A failed picture download moves on to the next entry.
										if (pictureStream.error == null && pictureStream != null)
										{
											this.actualgame = entry["game"];
											base.StartCoroutine("TextureToImage", pictureStream.texture);
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				Debug.Log("HomeAdError: " + www.error);
			}
		}
	}

	private IEnumerator TextureToImage(Texture2D texture)
	{
		yield return new WaitForEndOfFrame();
		if (texture != null)
		{
			this.picture.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			RectTransform pictureTransf = this.picture.transform as RectTransform;
			// Both sides become the smaller one, so 300 × 200 becomes 200 × 200.
			pictureTransf.sizeDelta = new Vector2(Mathf.Min(pictureTransf.sizeDelta.x, pictureTransf.sizeDelta.y), Mathf.Min(pictureTransf.sizeDelta.x, pictureTransf.sizeDelta.y));
			this.homeAdZone.gameObject.SetActive(true);
			PlayerPrefs.SetInt("HomeAd_" + (string)this.actualgame["title"], 1);
			PlayerPrefs.Save();
			// Set only here, so a run in which nothing qualified lets a later Start try again.
			HomeAdSystem.allreadyShow = true;
			this.button.onClick.AddListener(delegate
			{
				Application.OpenURL(this.actualgame["links"][this.marketTarget].Value);
				this.homeAdZone.gameObject.SetActive(false);
			});
		}
		yield break;
	}
}
