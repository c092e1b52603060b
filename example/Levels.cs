// Example host program that does the engine's part for this project: the two levels, built in code object
// by object as their scenes would hold them, with blank placeholders for the art.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Reign;

public static class Levels
{
	public const int RoadLayer = 8;
	// The ninjas' wallMask.
	public const int WallLayer = 9;

	static Material white, black;

	public static void Register()
	{
		Host.RegisterScene("Main", BuildMain);
		Host.RegisterScene("Multiplayer", BuildMultiplayer);
	}

	public static void BuildMain()
	{
		Managers();
		new GameObject("EventSystem").AddComponent<EventSystem>();

		// Three worlds on the same road: one ordinary, one premium, one placeholder.
		Transform worlds = new GameObject("Worlds").transform;
		string[] names = { "Forest", "Temple", "Soon..." };
		string[] difficulties = { "Easy", "Hard", "?" };
		for (int i = 0; i < names.Length; i++)
		{
			World w = MakeWorld("World" + (i + 1), worlds, 200f);
			w.worldNumber = i + 1;
			w.worldName = names[i];
			w.difficulty = difficulties[i];
			w.leaderboardcode = "w" + (i + 1);
			w.isPremium = i == 1;
			w.checkpoints = new List<Transform>();
			foreach (float z in new[] { 40f, 100f, 150f })
			{
				w.checkpoints.Add(Obj("Checkpoint" + z, w.transform, new Vector3(0f, 0f, z)).transform);
			}
		}
		Runners(240f);
		Box("Spikes", null, new Vector3(0f, 0.5f, 60f), new Vector3(12f, 1f, 1f), "Spikes", 0);
		Box("Wall", null, new Vector3(0f, 1.5f, 120f), new Vector3(12f, 3f, 1f), "Wall", WallLayer);

		WorldCanvas canvas = new GameObject("WorldCanvas", typeof(RectTransform)).AddComponent<WorldCanvas>();
		canvas.bestTransf = Obj("Best", canvas.transform).transform;
		canvas.endTransf = Obj("End", canvas.transform).transform;
		canvas.attempts = Add<Text>("Attempts", canvas.transform);
		WorldRoot root = new GameObject("WorldRoot").AddComponent<WorldRoot>();
		root.deadMesh = Obj("DeadMesh", root.transform);
		root.deadMesh.SetActive(false);
		root.deadRoot = Obj("Dead", root.transform).transform;

		UI ui = BuildUI();
		Transform title = ui.title;
		UIWorld panel = Add<UIWorld>("World", title);
		panel.worldTween = panel.gameObject.AddComponent<LocalMoveTween>();
		panel.worldTween.delta = new Vector3(0f, -20f, 0f);
		panel.worldName = Add<Text>("Name", panel.transform);
		panel.difficulty = Add<Text>("Difficulty", panel.transform);
		panel.progress = Add<Slider>("Progress", panel.transform);
		panel.progress_txt = Add<Text>("Percent", panel.transform);
		panel.tapToPlay = Btn("Start", panel.transform).gameObject;
		panel.tapToPlay.AddComponent<StartButton>();
		panel.prev = Btn("Prev", panel.transform, () => panel.SwitchWorld(-1));
		panel.next = Btn("Next", panel.transform, () => panel.SwitchWorld(1));
		panel.leaderboard = Scores("Leaderboard", panel.transform, ScoresButton.Type.Leaderboard);
		panel.premiumButton = Scores("Premium", panel.transform, ScoresButton.Type.GoPremium);
		panel.shareSoon = Btn("ShareSoon", panel.transform);
		// The practice toggle of the settings panel, hidden for locked and placeholder worlds.
		panel.practiceMode = ui.settings.transform.Find("Practice").GetComponent<Button>();
		Scores("Achievements", title, ScoresButton.Type.Achievements);

		HomeAdSystem promo = Add<HomeAdSystem>("HomeAd", title);
		promo.homeAdZone = Obj("Zone", promo.transform).transform;
		promo.picture = Add<Image>("Picture", promo.homeAdZone);
		((RectTransform)promo.picture.transform).sizeDelta = new Vector2(300f, 200f);
		promo.button = Btn("Button", promo.homeAdZone);
		promo.homeAdZone.gameObject.SetActive(false);
		// The games list from HOMEAD_URI; unset, a file that does not exist, so the promo shows nothing.
		string uri = Environment.GetEnvironmentVariable("HOMEAD_URI");
		promo.GameJsonUri = string.IsNullOrEmpty(uri) ? "file://" + Path.Combine(AppContext.BaseDirectory, "no-featured-games.json") : uri;

		Btn("Multiplayer", title, () => AppManagers.Scene().LoadLevelWorkflow("Multiplayer"));
		Add<Text>("Loading", title).gameObject.AddComponent<LoadingLines>().lines = new[] { "Tap to switch sides.", "Both ninjas must survive." };

		Transform end = ui.endLevel.transform;
		Synthese synthese = Add<Synthese>("Synthese", end);
		synthese.worldName = Add<Text>("WorldName", synthese.transform);
		synthese.percents = Add<Text>("Percents", synthese.transform);
		synthese.progress = Add<Slider>("Progress", synthese.transform);
		synthese.newbest = (RectTransform)Add<Image>("NewBest", synthese.transform).transform;
		Add<Text>("EndLine", end).gameObject.AddComponent<EndLines>().endlines = new[]
		{
			Line(-1f, 25f, "A short run. Try again!"),
			Line(25f, 50f, "Not bad, keep going!"),
			Line(50f, 99f, "So close!"),
			Line(99f, 101f, "World complete!")
		};
		Btn("Share", end).gameObject.AddComponent<ShareProgress>().renderedShareImage = new RenderTexture(64, 64, 24);
		Btn("Retry", end, () => ((PlayerManager)AppManagers.Player()).Restart(true));
	}

	public static void BuildMultiplayer()
	{
		Managers();
		new GameObject("EventSystem").AddComponent<EventSystem>();
		World world = MakeWorld("MultiplayerWorld", new GameObject("Worlds").transform, 300f);
		world.worldNumber = 100;
		world.worldName = "Multiplayer";
		world.difficulty = "Race";
		Runners(1000f);

		// One item of each kind, out of the way under the road; the track is built from copies of them.
		white = new Material("White");
		black = new Material("Black");
		Transform templates = Obj("Templates", null, new Vector3(0f, -100f, 0f)).transform;
		foreach (string kind in new[] { "Cube", "StaticCube", "Bumper", "Spikes", "Door", "Pan", "Switcher", "Teleporter" })
		{
			MakeItem(kind, kind, templates, Vector3.zero);
		}

		// Blocks of items on the black lane (x > 0); the build lays a mirrored copy on the white one.
		BlockManager blocks = new GameObject("BlockManager").AddComponent<BlockManager>();
		Transform block = Block("BlockSpikes", blocks.transform);
		MakeItem("Spikes", "Spikes", block, new Vector3(1.5f, 0f, 10f));
		MakeItem("Cube", "Cube", block, new Vector3(4f, 0f, 25f));
		block = Block("BlockDoor", blocks.transform);
		((Door)MakeItem("Door", "Door", block, new Vector3(1.5f, 0f, 15f))).deltaEndPos = new Vector3(0f, 3f, 0f);
		MakeItem("Cube", "Cube", block, new Vector3(4f, 0f, 30f));
		block = Block("BlockSwitch", blocks.transform);
		Teleporter teleporter = (Teleporter)MakeItem("Teleporter", "Teleporter", block, new Vector3(4f, 0f, 5f));
		teleporter.target = (Teleporter)MakeItem("Teleporter", "TeleporterTarget", teleporter.transform, new Vector3(0f, 0f, 15f));
		Switcher switcher = (Switcher)MakeItem("Switcher", "Switcher", block, new Vector3(1.5f, 0f, 20f));
		switcher.onOffItem = (OnOffItem)MakeItem("Cube", "OnOffCube", switcher.transform, new Vector3(0f, 0f, 10f));

		MultiPlayer multi = new GameObject("MultiPlayer").AddComponent<MultiPlayer>();
		multi.music = multi.gameObject.AddComponent<AudioSource>();
		multi.material = new Material();
		multi.texture = new Texture2D(64, 64);
		multi.moods = new[] { Blank(), Blank() };

		UI ui = BuildUI();
		multi.status = Add<Text>("Status", ui.transform);
		multi.waitingPanel = Add<Image>("WaitingPanel", ui.transform);
		WaitForOpponent wait = multi.waitingPanel.gameObject.AddComponent<WaitForOpponent>();
		wait.invitePanel = Obj("InvitePanel", multi.waitingPanel.transform).transform;
		Btn("InviteFriend", wait.invitePanel, () => multi.InviteFriend());
		multi.progress = Add<Slider>("Progress", multi.waitingPanel.transform);
		multi.waitingPanel.gameObject.SetActive(false);
		multi.gameNinjaDelta = Add<Slider>("NinjaDelta", ui.gameUI);
		multi.gameNinjaDelta.maxValue = 1000f;
		multi.gameNinjaDelta.minValue = -1000f;
		Btn("Automatch", ui.title, () => multi.AutoMatch());
		Btn("Invite", ui.title, () => multi.InviteFriend());
		Btn("PVP", ui.title, () => multi.PVP());
		Btn("Mood0", ui.gameUI, () => multi.SetMood(0));
		Btn("Mood1", ui.gameUI, () => multi.SetMood(1));
		multi.Player1 = Player("Player1", ui.transform);
		multi.Player2 = Player("Player2", ui.transform);
	}

	// The managers' object; a reload builds it again and the duplicate destroys itself.
	static void Managers()
	{
		GameObject go = new GameObject("Managers");
		go.AddComponent<PlayerManager>();
		go.AddComponent<UIManager>();
		// Its RequireComponents find the two above and add the other managers.
		go.AddComponent<MyAppManagers>();
		go.AddComponent<PurchaseManagerBase>().products = new[] { new PurchaseDescriber { name = "premium_noads", purchaseType = InAppPurchaseTypes.NonConsumable } };
		AdsManagerBase ads = go.AddComponent<AdsManagerBase>();
		// No AdMob id: the Unity Ads path runs, the first ad after a full interval.
		ads.admobId = "";
		ads.gameId = "1000000";
		go.AddComponent<MultiplayerManager>().multiplayerLevelName = "Multiplayer";

		ScoreManagerBase scores = go.GetComponent<ScoreManagerBase>();
		List<LeaderboardDescriber> boards = new List<LeaderboardDescriber>();
		List<AchievementDescriber> achievements = new List<AchievementDescriber> { Achievement("short-run"), Achievement("no-luck") };
		for (int w = 1; w <= 3; w++)
		{
			boards.Add(new LeaderboardDescriber { id = "w" + w, name = "World " + w, android_GooglePlay_ID = "CgkI_w" + w });
			achievements.Add(Achievement("w" + w + "-50"));
			achievements.Add(Achievement("w" + w + "-100"));
		}
		scores.leaderboards = boards.ToArray();
		scores.achievements = achievements.ToArray();
		go.GetComponent<AppPrefs>().appName = "Example Runner";
	}

	static AchievementDescriber Achievement(string id)
	{
		return new AchievementDescriber { id = id, name = id, android_GooglePlay_ID = "CgkI_" + id };
	}

	// A World with "Begin" at z 0, "End" (the finish line) at z end, music and blank art.
	static World MakeWorld(string name, Transform parent, float end)
	{
		World w = Obj(name, parent).AddComponent<World>();
		w.music = w.gameObject.AddComponent<AudioSource>();
		w.material = new Material();
		w.texture = new Texture2D(64, 64);
		w.roadMask = 1 << RoadLayer;
		Obj("Begin", w.transform);
		BoxCollider finish = Box("End", w.transform, new Vector3(0f, 0f, end), new Vector3(12f, 4f, 1f), "Finish", 0);
		finish.isTrigger = true;
		// Just past the end point: a ninja (half a unit deep) touches it once it has run the whole world.
		finish.center = new Vector3(0f, 0f, 1f);
		return w;
	}

	// The road (top at y 0), NinjasManager with the camera, the best-shot camera and the effects, and the two ninjas.
	static void Runners(float roadLength)
	{
		Box("Road", null, new Vector3(0f, -0.5f, roadLength / 2f - 20f), new Vector3(12f, 1f, roadLength), "Untagged", RoadLayer);
		NinjasManager manager = new GameObject("NinjasManager").AddComponent<NinjasManager>();
		GameObject cam = Obj("Main Camera", manager.transform, new Vector3(0f, 8f, -10f));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		manager.camAnimator = cam.AddComponent<Animator>();
		manager.bestCam = Add<Camera>("BestCam", manager.transform);
		manager.bestCam.gameObject.SetActive(false);
		manager.crashEffect = Add<ParticleSystem>("CrashEffect", manager.transform);
		manager.teleporterEffect = Add<ParticleSystem>("TeleporterEffect", manager.transform);
		// Set now: Ninja.Awake reads them.
		manager.ninjaWhite = MakeNinja("NinjaWhite", Tags.ColorType.White, -3f);
		manager.ninjaBlack = MakeNinja("NinjaBlack", Tags.ColorType.Black, 3f);
	}

	static Ninja MakeNinja(string name, Tags.ColorType color, float x)
	{
		GameObject go = Obj(name, null, new Vector3(x, 0f, 0f));
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		Ninja ninja = go.AddComponent<Ninja>();
		ninja.colorType = color;
		ninja.wallMask = 1 << WallLayer;
		ninja.debris = Add<ParticleSystem>("Debris", go.transform);
		ninja.trail = Add<ParticleSystem>("Trail", go.transform);
		ninja.dieSound = Add<AudioSource>("DieSound", go.transform);
		ninja.jumpSound = Add<AudioSource>("JumpSound", go.transform);
		ninja.slideSound = Add<AudioSource>("SlideSound", go.transform);
		go.AddComponent<NinjaMotion>();
		return ninja;
	}

	// A track item standing on the road (box 2x2x2 above its pivot). Teleporters and switchers are
	// triggers, spikes are tagged "Spikes", the rest are walls. "Cube" is an OnOffItem: a switcher's
	// on/off item is described as a cube and rebuilt from that template.
	static Item MakeItem(string kind, string name, Transform parent, Vector3 pos)
	{
		GameObject go = Obj(name, parent, pos);
		Type type = kind == "Door" ? typeof(Door) : kind == "Teleporter" ? typeof(Teleporter) : kind == "Switcher" ? typeof(Switcher) : kind == "Cube" ? typeof(OnOffItem) : typeof(Item);
		go.AddComponent<MeshRenderer>().material = white;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(2f, 2f, 2f);
		box.isTrigger = type == typeof(Teleporter) || type == typeof(Switcher);
		go.tag = kind == "Spikes" ? "Spikes" : box.isTrigger ? "Untagged" : "Wall";
		go.layer = go.tag == "Wall" ? WallLayer : 0;
		Item item = (Item)go.AddComponent(type);
		item.whiteMaterial = white;
		item.blackMaterial = black;
		return item;
	}

	// A block with its "End" marker 40 ahead.
	static Transform Block(string name, Transform parent)
	{
		Transform block = Obj(name, parent).AddComponent<MultiPlayerBlock>().transform;
		Obj("End", block, new Vector3(0f, 0f, 40f));
		return block;
	}

	// A race player and its avatar: name, face, mood and record.
	static TR2Player Player(string name, Transform parent)
	{
		TR2Player player = Add<TR2Player>(name, parent);
		MultiPlayerAvatar avatar = Add<MultiPlayerAvatar>("Avatar", player.transform);
		avatar.player = player;
		avatar.name = Add<Text>("Name", avatar.transform);
		avatar.image = Add<Image>("Face", avatar.transform);
		avatar.mood = Add<Image>("Mood", avatar.transform);
		avatar.score = Add<Text>("Score", avatar.transform);
		return player;
	}

	// The UI object with what both levels hold: the title (with its music), the game UI (tap zone,
	// arrows), the settings panel, the end panel, the rate and first-play pictures, the popup, the
	// transition and the invitations. UI.Awake hides what is not shown on the title.
	static UI BuildUI()
	{
		UI ui = new GameObject("UI", typeof(RectTransform)).AddComponent<UI>();
		Transform root = ui.transform;
		ui.title = (RectTransform)Obj("Title", root).transform;
		ui.title.gameObject.AddComponent<AudioSource>();

		ui.gameUI = (RectTransform)Obj("GameUI", root).transform;
		Add<Image>("TapZone", ui.gameUI).gameObject.AddComponent<TapZone>();
		GameUI game = ui.gameUI.gameObject.AddComponent<GameUI>();
		game.arrowsToCenter = Arrows("ArrowsToCenter", ui.gameUI, 40f);
		game.arrowsOutward = Arrows("ArrowsOutward", ui.gameUI, -40f);
		game.arrowsOutward.SetActive(false);

		ui.settings = Add<Settings>("Settings", root);
		ui.settings.gameObject.AddComponent<Animator>();
		Transform settings = ui.settings.transform;
		Toggle<SwitchPerfs>("Sound", settings, AppPrefs.SOUND_ON);
		Toggle<SwitchPerfs>("Music", settings, AppPrefs.MUSIC_ON);
		UnlockPractice unlock = Add<UnlockPractice>("Unlock", settings);
		unlock.ios = Add<Text>("iOS", unlock.transform);
		unlock.others = Add<Text>("Others", unlock.transform);
		unlock.gameObject.SetActive(false);
		Toggle<PracticeMode>("Practice", settings, "practiceMode").NotUnlockedTarget = unlock.gameObject;
		Toggle<HardcoreMode>("Hardcore", settings, "hardcoreMode");
		Btn("Restore", settings, ui.BatchRestore);

		ui.endLevel = Add<UIEndLevel>("EndLevel", root);
		ui.endLevel.gameObject.AddComponent<Animator>();
		ui.endLevel.multiOnline = Result("Result", ui.endLevel.transform);
		ui.endLevel.multiPVP = Result("ResultPVP", ui.endLevel.transform);
		Btn("Quit", ui.endLevel.transform).gameObject.AddComponent<QuitButton>();

		ui.rate = Add<Image>("Rate", root);
		ui.rate.gameObject.SetActive(false);
		ui.firstPlay = Add<Image>("FirstPlay", root);
		// The how-to-play picture: a tap hides it and resumes the game unless the settings are open.
		Button howToPlay = ui.firstPlay.gameObject.AddComponent<Button>();
		howToPlay.onClick.AddListener(() => ui.firstPlay.gameObject.SetActive(false));
		howToPlay.onClick.AddListener(ui.settings.HideHowToPlay);
		ui.firstPlay.gameObject.SetActive(false);
		ui.popup = Add<CommunicationWindow>("Popup", root);
		ui.popup.text = Add<Text>("Text", ui.popup.transform);
		ui.popup.gameObject.SetActive(false);
		ui.transition = Add<MyTransition>("Transition", root);
		ui.transition.gameObject.AddComponent<Image>();
		ui.transition.begin = new Vector3(0f, 1000f, 0f);
		ui.transition.end = Vector3.zero;
		ui.transition.duration = 0.3f;
		ui.transition.durationOut = 0.3f;
		ui.transition.gameObject.SetActive(false);

		InvitationHandler invitation = Add<InvitationHandler>("Invitation", root);
		invitation.panel = Add<Image>("Panel", invitation.transform);
		invitation.from = Add<Text>("From", invitation.panel.transform);
		Btn("Accept", invitation.panel.transform, invitation.Accept);
		// Rejecting resumes the workflow the invitation paused, as closing how-to-play does.
		Btn("Reject", invitation.panel.transform, invitation.Reject).onClick.AddListener(ui.settings.HideHowToPlay);
		invitation.panel.gameObject.SetActive(false);
		return ui;
	}

	// Two arrows (left and right) sliding in by delta.
	static GameObject Arrows(string name, Transform parent, float delta)
	{
		GameObject set = Obj(name, parent);
		foreach (float side in new[] { -1f, 1f })
		{
			arrowAnims arrow = Obj(side < 0f ? "Left" : "Right", set.transform, new Vector3(side * 300f, 0f, 0f)).AddComponent<Image>().gameObject.AddComponent<arrowAnims>();
			arrow.xDelta = side * delta;
		}
		return set;
	}

	// A preference toggle on a button labelled by its child Text. The two modes show their state
	// with On/Off images.
	static T Toggle<T>(string name, Transform parent, string perf) where T : SwitchPerfs
	{
		T toggle = Btn(name, parent).gameObject.AddComponent<T>();
		toggle.perfName = perf;
		toggle.defaultValue = typeof(T) == typeof(SwitchPerfs);
		if (!toggle.defaultValue)
		{
			toggle.imageOn = Add<Image>("On", toggle.transform);
			toggle.imageOff = Add<Image>("Off", toggle.transform);
		}
		return toggle;
	}

	// A multiplayer result layout: its "ResultPanel" with the result Text.
	static RectTransform Result(string name, Transform parent)
	{
		Transform result = Obj(name, parent).transform;
		Add<Text>("Text", Obj("ResultPanel", result).transform);
		return (RectTransform)result;
	}

	static Button Scores(string name, Transform parent, ScoresButton.Type type)
	{
		Button button = Btn(name, parent);
		ScoresButton scores = button.gameObject.AddComponent<ScoresButton>();
		scores.type = type;
		if (type == ScoresButton.Type.Leaderboard)
		{
			scores.levelName = button.GetComponentInChildren<Text>();
		}
		return button;
	}

	// A button with a "Text" label child, calling action when clicked.
	static Button Btn(string name, Transform parent, UnityAction action = null)
	{
		Button button = Add<Button>(name, parent);
		Add<Text>("Text", button.transform).text = name;
		if (action != null)
		{
			button.onClick.AddListener(action);
		}
		return button;
	}

	static EndLines.EndLine Line(float min, float max, string text)
	{
		return new EndLines.EndLine { min = min, max = max, text = text };
	}

	// A box collider object with a tag and a layer.
	static BoxCollider Box(string name, Transform parent, Vector3 pos, Vector3 size, string tag, int layer)
	{
		GameObject go = Obj(name, parent, pos);
		go.tag = tag;
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static Sprite Blank()
	{
		Texture2D texture = new Texture2D(64, 64);
		return Sprite.Create(texture, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A new object at a local position under parent; under a UI object it gets a RectTransform.
	static GameObject Obj(string name, Transform parent, Vector3 pos = default(Vector3))
	{
		GameObject go = parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		return go;
	}
}
