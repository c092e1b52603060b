/*
 * Xunit tests, built on the GameTest helpers, that load game scenes, click UI paths and step time
 * with Host.Run or Host.Frame so that timers, tweens and downloads advance. They then check the
 * static fields of the score, purchase, ad and social managers, along with PlayerPrefs and which
 * UI objects are active. Settings that Start must see are applied through LoadWith, between
 * LoadScene and the first frames. The promo tests write a picture and a JSON list to a shared temp
 * folder, point HomeAd at the list, then poll frames until the zone shows or the wait runs out.
 * The camera and navigation tests build their objects by hand instead of loading a scene.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Reign;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : GameTest
{
	// Records the IAppearable calls it gets.
	class Probe : MonoBehaviour, IAppearable
	{
		/// <summary>
		/// Appended to in call order, each name followed by a space, so a test can compare the
		/// whole call sequence as one string.
		/// </summary>
		public string log = "";
		public void DoEnter() => log += "DoEnter ";
		public void DoLeave() => log += "DoLeave ";
		public void HasEnter() => log += "HasEnter ";
		public void HasLeave() => log += "HasLeave ";
	}

	// Loads a level, running setup before the scripts' Start.
	static void LoadWith(Action setup, string level = "Main")
	{
		SceneManager.LoadScene(level);
		setup();
		// A tenth of a second of frames lets Start and the first updates run before the caller
		// asserts.
		Host.Run(0.1f);
	}

	/// <summary>
	/// Temp folder shared by every Promo call in the process; it is created once, and later calls
	/// overwrite the files in it.
	/// </summary>
	static string dir;

	// Loads Main with the promo reading these games (null: a missing file), written with a 300x200 PNG to a temp folder.
	static void Promo(string games)
	{
		dir ??= Directory.CreateTempSubdirectory().FullName;
		// With null games the list path names none.json, which this code never writes, so HomeAd's
		// download of the list fails.
		string picture = Path.Combine(dir, "p.png"), list = Path.Combine(dir, games == null ? "none.json" : "g.json");
		File.WriteAllBytes(picture, new Texture2D(300, 200).EncodeToPNG());
		if (games != null)
		{
			// Entries arrive single-quoted with a trailing comma, so the last comma is trimmed,
			// the entries are wrapped in a games array, quotes become double quotes and each PIC
			// token becomes the picture's file URI.
			File.WriteAllText(list, ("{'games':[" + games.TrimEnd(',') + "]}").Replace('\'', '"').Replace("PIC", new Uri(picture).AbsoluteUri));
		}
		LoadWith(() => At<HomeAdSystem>("UI/Title/HomeAd").GameJsonUri = new Uri(list).AbsoluteUri);
		// Waits up to 150 frames about 10 ms apart, roughly 1.5 s. A promo that never shows just
		// runs the loop out, which the negative cases rely on.
		for (int i = 0; i < 150 && !At("UI/Title/HomeAd/Zone").activeSelf; i++)
		{
			Thread.Sleep(10);
			Host.Frame();
		}
	}

	static string Game(string title, string featured = "yes", string testing = "no", bool link = true, string picture = "PIC")
	{
		return "{'game':{'title':'" + title + "','featured':'" + featured + "','testing':'" + testing + "','links':{'playstore':'"
			+ (link ? "https://play.example/" + title : "") + "'},'picture':'" + picture + "'}},";
	}

	[Fact]
	public void ScoreButtonsOpenTheirPagesAndRunsReachTheScoreService()
	{
		StartRun();
		At("Spikes").transform.position = new Vector3(0f, 0.5f, 8f);
		RunToEnd();
		Assert.InRange(ScoreManager.scores["CgkI_w1"], 1, 500);
		Assert.Equal(100f, ScoreManager.achievements["CgkI_short-run"]);
		Load();
		Click("UI/Title/World/Next");
		Click("UI/Title/World/Leaderboard");
		// Next moved the panel to the second world, so its leaderboard page is the one opened.
		Assert.Equal("CgkI_w2", ScoreManager.lastPage);
		Click("UI/Title/Achievements");
		Assert.Equal("achievements", ScoreManager.lastPage);
		// Reloads with the score API off before Start, after which both the achievements button
		// and the leaderboard button are expected hidden.
		LoadWith(() => AppManagers.Score().enableScoreAPI = false);
		Assert.False(At("UI/Title/Achievements").activeSelf);
		Click("UI/Title/World/Next");
		Assert.False(At("UI/Title/World/Leaderboard").activeSelf);
	}

	[Fact]
	public void GoPremiumBuysNoAdsAndOpensPremiumWorlds()
	{
		// A threshold of 0 makes an ad due at once, so the false from TryShowAd later can only
		// come from premium.
		LoadWith(() => AppManagers.Ads().secondsThreshold = 0f);
		Click("UI/Title/World/Next");
		Host.Frame();
		Click("UI/Title/World/Premium");
		// With answerPaid still false, the buy request is recorded but grants nothing and leaves
		// the button visible.
		Assert.Equal(new[] { "buy premium_noads" }, InAppPurchaseManager.requests);
		Assert.Equal(0, PlayerPrefs.GetInt("isPremium"));
		Assert.True(At("UI/Title/World/Premium").activeSelf);
		InAppPurchaseManager.answerPaid = true;
		Click("UI/Title/World/Premium");
		// One frame lets the paid answer set isPremium and hide the button.
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));
		Assert.False(At("UI/Title/World/Premium").activeSelf);
		Assert.False(AppManagers.Ads().TryShowAd());
		Assert.True(((MyAppManagers)AppManagers.Instance).PracticeIsEnabled());
		Click("UI/Title/World/Prev");
		Click("UI/Title/World/Next");
		Assert.True(At("UI/Title/World/Start").activeSelf);
		PlayerPrefs.DeleteKey("isPremium");
		At<UI>("UI").Settings();
		Click("UI/Settings/Restore");
		// Index 2 is the restore, after the two buy requests; it sets isPremium again after the
		// key was deleted.
		Assert.Equal("restore", InAppPurchaseManager.requests[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));
	}

	[Fact]
	public void LeavingARoomShowsAnAdMobInterstitialAtOnce()
	{
		// With an AdMob id set, leaving a room shows an interstitial before the 10 s threshold
		// since load has passed, and a second leave right after is refused.
		LoadWith(() => { AppManagers.Ads().admobId = "ca-app-pub-test"; AppManagers.Ads().secondsThreshold = 10f; }, "Multiplayer");
		MultiPlayer.Instance.LeaveRoom();
		Assert.Equal(1, InterstitialAd.ShownCount);
		MultiPlayer.Instance.LeaveRoom();
		Assert.Equal(1, InterstitialAd.ShownCount);
		// Shown again long after, the next interval is counted from that close.
		Host.Run(30f);
		MultiPlayer.Instance.LeaveRoom();
		MultiPlayer.Instance.LeaveRoom();
		Assert.Equal(2, InterstitialAd.ShownCount);
		// Only the AdMob path ran; no Advertisement ad was counted.
		Assert.Equal(0, Advertisement.ShownCount);
	}

	[Fact]
	public void AdsWaitAFullIntervalBetweenShowsAndNeverForPremium()
	{
		LoadWith(() => AppManagers.Ads().secondsThreshold = 10f);
		AdsManagerBase ads = AppManagers.Ads();
		// Right after load, the 10 s have not yet passed.
		Assert.False(ads.TryShowAd());
		Host.Run(10f);
		Assert.True(ads.TryShowAd());
		Assert.Equal(1, Advertisement.ShownCount);
		// Each show restarts the interval, so a try right after it fails.
		Assert.False(ads.TryShowAd());
		Host.Run(30f);
		Assert.True(ads.TryShowAd());
		Assert.False(ads.TryShowAd());
		// Premium blocks ads even after a full interval, so ShownCount stays at 2.
		PlayerPrefs.SetInt("isPremium", 1);
		Host.Run(10f);
		Assert.False(ads.TryShowAd());
		Assert.Equal(2, Advertisement.ShownCount);
	}

	[Fact]
	public void ShareButtonSharesTheRunWithItsPicture()
	{
		StartRun();
		RunToEnd();
		Click("UI/EndLevel/Share");
		Assert.Matches(@"^29\.\d% of the world ""Forest"" in #\S+ \(my best:29\.\d%\)", SocialManager.sharedText);
		// A PNG file starts with one non-ASCII byte followed by the letters PNG, so bytes 1 to 3
		// identify the image format.
		Assert.Equal("PNG", Encoding.ASCII.GetString(SocialManager.sharedImage, 1, 3));
		Assert.Equal(1, PlayerPrefs.GetInt("hasShared"));
	}

	[Fact]
	public void PromoShowsTheFirstFeaturedGameOncePerSession()
	{
		string games = Game("Example Runner") + Game("Ninja Jump") + Game("Other");
		Promo(games);
		Assert.True(At("UI/Title/HomeAd/Zone").activeSelf);
		Assert.NotNull(At<Image>("UI/Title/HomeAd/Zone/Picture").sprite);
		// The 300x200 picture is expected to be laid out at 200x200.
		Assert.Equal(new Vector2(200f, 200f), ((RectTransform)At("UI/Title/HomeAd/Zone/Picture").transform).sizeDelta);
		// Showing a game stores HomeAd_ plus its title as 1. Deleting that key below still gives
		// no second show in the same session.
		Assert.Equal(1, PlayerPrefs.GetInt("HomeAd_Ninja Jump"));
		Click("UI/Title/HomeAd/Zone/Button");
		Assert.Equal("https://play.example/Ninja Jump", Application.lastOpenedURL);
		Assert.False(At("UI/Title/HomeAd/Zone").activeSelf);
		PlayerPrefs.DeleteKey("HomeAd_Ninja Jump");
		Promo(games);
		Assert.False(At("UI/Title/HomeAd/Zone").activeSelf);
	}

	[Fact]
	public void PromoSkipsUnfitGamesAndIgnoresAFailedDownload()
	{
		Promo(null);
		Assert.False(At("UI/Title/HomeAd/Zone").activeSelf);
		// Marks Shown as already shown, so of the six entries only Last fits: Off is not featured,
		// Beta is testing, Shown is marked, NoLink has no link and NoPicture's file cannot be
		// read.
		PlayerPrefs.SetInt("HomeAd_Shown", 1);
		Promo(Game("Off", featured: "no") + Game("Beta", testing: "yes") + Game("Shown") + Game("NoLink", link: false)
			+ Game("NoPicture", picture: "file:///nowhere/p.png") + Game("Last"));
		Assert.True(At("UI/Title/HomeAd/Zone").activeSelf);
		Click("UI/Title/HomeAd/Zone/Button");
		Assert.Equal("https://play.example/Last", Application.lastOpenedURL);
	}

	[Fact]
	public void UnlockReportsIncrementalPercentCappedAndOthersComplete()
	{
		Load();
		ScoreManagerBase scores = AppManagers.Score();
		// An incremental achievement reports value divided by PercentCompletedAtValue as a
		// percent, capped at 100. A plain one reports 100 for any value.
		scores.achievements = new[]
		{
			new AchievementDescriber { id = "runs", IsIncremental = true, PercentCompletedAtValue = 40, android_GooglePlay_ID = "G_runs" },
			new AchievementDescriber { id = "done", PercentCompletedAtValue = 40, android_GooglePlay_ID = "G_done" }
		};
		// 10 of 40 gives 25 percent; 50 of 40 would be 125 and is capped at 100.
		scores.Unlock("runs", 10);
		Assert.Equal(25f, ScoreManager.achievements["G_runs"]);
		scores.Unlock("runs", 50);
		Assert.Equal(100f, ScoreManager.achievements["G_runs"]);
		scores.Unlock("done", 1);
		Assert.Equal(100f, ScoreManager.achievements["G_done"]);
	}

	[Fact]
	public void UnknownAchievementReportsNothing()
	{
		Load();
		AppManagers.Score().Unlock("no-such-achievement", 1);
		// An id missing from the list sends no report at all.
		Assert.Empty(ScoreManager.achievements);
	}

	[Fact]
	public void CameraDragsGlidesZoomsAndTurns()
	{
		// A hand-built orthographic main camera; after a drag and release, its glide is expected
		// to settle between x -3 and -2.5.
		GameObject go = new GameObject("Cam");
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 20f;
		go.AddComponent<CamRelativeCenter>().ScrollArea = 3f;
		EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
		Input.SetMousePosition(new Vector3(100f, 100f, 0f));
		Input.SetMouseButton(0, true);
		Host.Frame();
		// A 20 pixel drag to the right, with Mouse X at 1, moves the camera to negative x.
		Input.SetMousePosition(new Vector3(120f, 100f, 0f));
		Input.SetAxis("Mouse X", 1f);
		Host.Run(0.06f);
		Input.SetMouseButton(0, false);
		Host.Frame();
		float released = go.transform.position.x;
		Assert.True(released < -1f);
		// After release the camera keeps gliding further left for a while.
		Host.Frame();
		Assert.True(go.transform.position.x < released);
		Host.Run(2f);
		Assert.InRange(go.transform.position.x, -3f, -2.5f);
		float x = go.transform.position.x;
		Input.SetAxis("Mouse X", -1f);
		Input.SetMouseButton(0, true);
		Host.Frame();
		// Two touches make this a pinch, so moving from 100 to 140 must not pan; x was recorded
		// just before.
		Input.SetTouches(new Touch(), new Touch());
		Input.SetMousePosition(new Vector3(140f, 100f, 0f));
		Host.Run(0.1f);
		Input.SetTouches();
		Input.SetMouseButton(0, false);
		Host.Frame();
		// A tap that never moved, then a press over UI.
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		// A press over UI is ignored as well, so x is still unchanged after the move to 160.
		events.pointerOverUI = true;
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMousePosition(new Vector3(160f, 100f, 0f));
		Host.Run(0.1f);
		Assert.Equal(x, go.transform.position.x);
		Input.SetMouseButton(0, false);

		// With managePan, zoom and pitch move together: scrolling in gives size 15 at 35 degrees,
		// scrolling out gives size 36 at 85.
		PinchZoom zoom = go.AddComponent<PinchZoom>();
		zoom.targetCamera = cam;
		zoom.managePan = true;
		Input.SetAxis("Mouse ScrollWheel", 1f);
		Host.Run(2f);
		Assert.Equal(15f, cam.orthographicSize, 2);
		Assert.Equal(35f, go.transform.eulerAngles.x, 1);
		Input.SetAxis("Mouse ScrollWheel", -1f);
		Host.Run(2f);
		Assert.Equal(36f, cam.orthographicSize, 2);
		Assert.Equal(85f, go.transform.eulerAngles.x, 1);
		Input.SetAxis("Mouse ScrollWheel", 0f);
		// Without scroll input, a perspective camera keeps its 30 degree field of view, which lies
		// inside the 20 to 50 range.
		Camera perspective = new GameObject("Perspective").AddComponent<Camera>();
		perspective.fieldOfView = 30f;
		PinchZoom fov = perspective.gameObject.AddComponent<PinchZoom>();
		fov.targetCamera = perspective;
		fov.perspectiveFovMin = 20f;
		fov.perspectiveFovMax = 50f;
		Host.Run(1f);
		Assert.Equal(30f, perspective.fieldOfView);

		// A new pivot settles at a yaw of 135 degrees; RightRotation then turns it by 90 degrees
		// to 45.
		CamPivotRotation pivot = new GameObject("Pivot").AddComponent<CamPivotRotation>();
		Host.Run(1f);
		Assert.Equal(135f, pivot.transform.localEulerAngles.y, 1);
		pivot.RightRotation();
		Host.Run(1f);
		Assert.Equal(45f, pivot.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void AppearablesTweenAndCallBackWhileNavigationMovesFocus()
	{
		// A NavigationOnEnable with no EventSystem in the scene must not log an error.
		new GameObject("NoEventSystem").AddComponent<NavigationOnEnable>();
		Assert.Empty(Host.errors);
		EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject before = new GameObject("Before"), panel = new GameObject("Panel"), child = new GameObject("Child");
		events.SetSelectedGameObject(before);
		panel.SetActive(false);
		child.transform.SetParent(panel.transform, false);
		ZALVIRA.Appearable appear = panel.AddComponent<ZALVIRA.Appearable>();
		appear.includeChilds = true;
		// Enter slides the panel up from 50 units below over 0.5 s, and leave slides it back down.
		// With includeChilds, the child's probe gets DoEnter and DoLeave while the panel's own
		// probe gets HasEnter and HasLeave.
		appear.enterTween = new SimpleTweenDescriber { doMove = true, fromDecalPosition = new Vector3(0f, -50f, 0f), duration = 0.5f };
		appear.leaveTween = new SimpleTweenDescriber { doMove = true, toDecalPosition = new Vector3(0f, -50f, 0f), duration = 0.5f };
		panel.AddComponent<ZALVIRA.Appearable>();
		Probe probe = panel.AddComponent<Probe>(), childProbe = child.AddComponent<Probe>();
		Button ok = new GameObject("Ok").AddComponent<Button>();
		panel.AddComponent<NavigationOnEnable>().focusTargetOn = ok;
		appear.DoEnter();
		Assert.True(panel.activeSelf);
		Assert.Equal(-50f, panel.transform.localPosition.y);
		// The selection is cleared while the tween runs and moves to ok only once it ends.
		Assert.Null(events.currentSelectedGameObject);
		Host.Run(0.25f);
		// At 0.25 of 0.5 s, y is near -25, half of the 50 unit offset.
		Assert.InRange(panel.transform.localPosition.y, -26f, -24f);
		Host.Run(0.85f);
		Assert.Equal(0f, panel.transform.localPosition.y);
		Assert.Same(ok.gameObject, events.currentSelectedGameObject);
		appear.DoLeave();
		Host.Run(0.6f);
		Assert.Equal(-50f, panel.transform.localPosition.y);
		Assert.Equal("HasEnter HasLeave ", probe.log);
		Assert.Equal("DoEnter DoLeave ", childProbe.log);
		// Deactivating the panel puts the selection back on the object that was selected before it
		// opened.
		panel.SetActive(false);
		Assert.Same(before, events.currentSelectedGameObject);
	}

	[Fact]
	public void DeviceHelpersPopupTimerAndArrowsShowTheirState()
	{
		StartRun();
		Transform arrow = At("UI/GameUI/ArrowsToCenter/Left").transform;
		// The left arrow starts near x -260 and almost transparent; after a second of the run it
		// is at -300 and opaque.
		Assert.InRange(arrow.localPosition.x, -265f, -255f);
		Assert.True(arrow.GetComponent<Image>().color.a < 0.1f);
		GameObject go = new GameObject("Helpers", typeof(RectTransform));
		go.SetActive(false);
		// Of the three probes, only the third, the androidComponent, is expected to stay enabled,
		// and hideOnAndroid hides its object, so this run counts as Android.
		ScriptForDevice pick = go.AddComponent<ScriptForDevice>();
		pick.defaultComponent = go.AddComponent<Probe>();
		pick.iosComponent = go.AddComponent<Probe>();
		pick.androidComponent = go.AddComponent<Probe>();
		GameObject hidden = new GameObject("Android"), kept = new GameObject("Multi"), timerGo = new GameObject("Timer");
		foreach (GameObject g in new[] { hidden, kept, timerGo })
		{
			g.transform.SetParent(go.transform, false);
		}
		hidden.AddComponent<HideForDevice>().hideOnAndroid = true;
		kept.AddComponent<HideForDevice>().hideOnMultiPlayer = true;
		Button button = timerGo.AddComponent<Button>();
		button.interactable = false;
		int clicks = 0;
		button.onClick.AddListener(() => clicks++);
		TimerButton timer = timerGo.AddComponent<TimerButton>();
		// A 2 s timer: after 1 s the label reads Skip 1, and after 2.1 s the button has been
		// clicked once and made interactable.
		timer.duration = 2f;
		timer.text = new GameObject("Text").AddComponent<Text>();
		timer.text.text = "Skip ";
		timer.slider = new GameObject("Slider").AddComponent<Slider>();
		// The slider change is routed to OnValueChanged here, by hand.
		timer.slider.onValueChanged.AddListener(v => timer.OnValueChanged());
		go.SetActive(true);
		Host.Run(1f);
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(go.GetComponents<Probe>(), p => p.enabled));
		Assert.False(hidden.activeSelf);
		Assert.True(kept.activeSelf);
		Assert.Equal("Skip 1", timer.text.text);
		Assert.Equal(0, clicks);
		Assert.Equal(-300f, arrow.localPosition.x, 2);
		Assert.Equal(1f, arrow.GetComponent<Image>().color.a, 2);
		Host.Run(1.1f);
		Assert.Equal(1, clicks);
		Assert.True(button.interactable);

		At<CommunicationWindow>("UI/Popup").Communicate("Hello");
		Assert.Equal("Hello", At<Text>("UI/Popup/Text").text);
		Assert.True(At("UI/Popup").activeSelf);
		At<UI>("UI").Settings();
		Host.Frame();
		Click("UI/Settings/Practice");
		Host.Frame();
		// After Practice, the iOS unlock option is hidden and the Others one is shown.
		Assert.False(At("UI/Settings/Unlock/iOS").activeSelf);
		Assert.True(At("UI/Settings/Unlock/Others").activeSelf);
	}
}
