// Stand-in for Reign, written for this project; not Reign's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reign
{
	public static class MessageBoxManager
	{
		/// <summary>
		/// This only writes a log line and shows no dialog, unlike Reign, which opens a native
		/// message box.
		/// </summary>
		public static void Show(string title, string message) => Debug.Log("MessageBox: " + title + " - " + message);
	}

	public enum InterstitialAdAPIs { None, AdMob }

	public enum InterstitialAdEvents { Cached, Shown, Clicked, Closed, Failed }

	public delegate void InterstitialAdEventCallbackMethod(InterstitialAdEvents adEvent, string eventMessage);

	public delegate void InterstitialAdCreatedCallbackMethod(bool succeeded);

	public class InterstitialAdDesc
	{
		/// <summary>
		/// This stub never reads Testing, the per-platform ad APIs or the unit ids, whereas Reign
		/// uses them to pick the ad network, the ad unit and test ads.
		/// </summary>
		public bool Testing;
		public InterstitialAdEventCallbackMethod EventCallback;
		public InterstitialAdAPIs WP8_AdAPI, iOS_AdAPI, Android_AdAPI;
		public string WP8_AdMob_UnitID, iOS_AdMob_UnitID, Android_AdMob_UnitID;
	}

	public class InterstitialAd
	{
		public static int ShownCount; // stand-in only: ads shown so far
		readonly InterstitialAdDesc desc;

		internal InterstitialAd(InterstitialAdDesc desc)
		{
			this.desc = desc;
		}

		public void Cache() => desc.EventCallback?.Invoke(InterstitialAdEvents.Cached, null);

		// The stand-in ad is shown and closed at once.
		public void Show()
		{
			ShownCount++;
			Debug.Log("Interstitial ad shown");
			desc.EventCallback?.Invoke(InterstitialAdEvents.Shown, null);
			desc.EventCallback?.Invoke(InterstitialAdEvents.Closed, null);
		}
	}

	public static class InterstitialAdManager
	{
		// Answers on the next frame, once the caller holds the ad.
		public static InterstitialAd CreateAd(InterstitialAdDesc desc, InterstitialAdCreatedCallbackMethod createdCallback)
		{
			GameObject go = new GameObject("[Reign]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.AddComponent<ReignCallback>().action = () => createdCallback?.Invoke(true);
			return new InterstitialAd(desc);
		}
	}

	internal sealed class ReignCallback : MonoBehaviour
	{
		internal Action action;

		void Update()
		{
			Destroy(gameObject);
			action();
		}
	}

	public enum MarketingStores { GooglePlay, Amazon, Samsung }

	public class MarketingDesc
	{
		public string Editor_URL, Win8_PackageFamilyName, iOS_AppID, BB10_AppID, Android_GooglePlay_BundleID, Android_Amazon_BundleID;
		public MarketingStores Android_MarketingStore;
	}

	public enum InAppPurchaseTypes { NonConsumable, Consumable }

	/// <summary>
	/// A billing stand-in: every product answers unpaid unless a test sets answerPaid.
	/// </summary>
	public static class InAppPurchaseManager
	{
		public static bool answerPaid; // stand-in only
		public static List<string> requests = new List<string>(); // stand-in only: "buy <id>", "restore"
		static string[] products = new string[0];

		public static void Init(string[] productIds, Action<bool> createdCallback)
		{
			products = productIds ?? new string[0];
			createdCallback?.Invoke(true);
		}

		public static void BuyProduct(string productId, Action<string, bool> purchasedCallback)
		{
			requests.Add("buy " + productId);
			purchasedCallback?.Invoke(productId, answerPaid);
		}

		public static void RestorePurchases(Action<string, bool> restoreCallback)
		{
			requests.Add("restore");
			foreach (string id in products)
			{
				restoreCallback?.Invoke(id, answerPaid);
			}
		}

		public static void Reset() // stand-in only
		{
			answerPaid = false;
			requests.Clear();
			products = new string[0];
		}
	}

	/// <summary>
	/// Signs the stand-in player in and keeps what is reported.
	/// </summary>
	public static class ScoreManager
	{
		public static Dictionary<string, int> scores = new Dictionary<string, int>(); // stand-in only
		public static Dictionary<string, float> achievements = new Dictionary<string, float>(); // stand-in only
		public static string lastPage; // stand-in only: the leaderboard id, or "achievements"

		public static bool IsAuthenticated { get; private set; }

		public static void Init(Action<bool> signedInCallback)
		{
			// Sign-in here always succeeds at once, with no player or platform score service
			// involved, unlike Reign, where it goes through that service and can fail.
			IsAuthenticated = true;
			signedInCallback?.Invoke(true);
		}

		public static void ReportScore(string leaderboardId, int score) => scores[leaderboardId] = score;

		public static void ReportAchievement(string achievementId, float percent) => achievements[achievementId] = percent;

		public static void ShowNativeScoresPage(string leaderboardId)
		{
			lastPage = leaderboardId;
			Debug.Log("Leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out int s) ? s.ToString() : "no score"));
		}

		public static void ShowNativeAchievementsPage()
		{
			lastPage = "achievements";
			foreach (KeyValuePair<string, float> a in achievements)
			{
				Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
			}
		}

		public static void Reset() // stand-in only
		{
			IsAuthenticated = false;
			scores.Clear();
			achievements.Clear();
			lastPage = null;
		}
	}

	public static class SocialManager
	{
		public static string sharedTitle, sharedText, sharedDesc; // stand-in only
		public static byte[] sharedImage; // stand-in only
		public static int shareCount; // stand-in only

		public static void Share(byte[] image, string title, string text, string desc)
		{
			// Share here only keeps and logs what it is given and opens no share dialog, unlike
			// Reign.
			sharedImage = image;
			sharedTitle = title;
			sharedText = text;
			sharedDesc = desc;
			shareCount++;
			Debug.Log("Shared: " + text);
		}

		public static void Reset() // stand-in only
		{
			sharedTitle = sharedText = sharedDesc = null;
			sharedImage = null;
			shareCount = 0;
		}
	}
}
