using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZALVIRA;
using Kind = ItemDescriber.ItemType;
using Type = TR2Message.MessageType;

public class RaceTests : GameTest
{
	static RealTimeClient Room => PlayGamesPlatform.Instance.RealTime;
	static Ninja White => NinjasManager.Instance.ninjaWhite;
	static Ninja Black => NinjasManager.Instance.ninjaBlack;
	static Transform Road => BlockManager.Instance.transform;
	static string Status => At<Text>("UI/Status").text;

	/// <summary>
	/// x is always -3, the lane Line gives White; z and dir default to 0, and mood and end messages
	/// carry their value in dir.
	/// </summary>
	static byte[] Msg(Type type, float z = 0f, int dir = 0)
	{
		return new TR2Message(type) { x = -3f, z = z, direction = dir }.GetSerializable();
	}

	/// <summary>
	/// Decodes everything this side sent since the last Room.sent.Clear, keeps one type and
	/// preserves sending order.
	/// </summary>
	static TR2Message[] Sent(Type type)
	{
		return Room.sent.Select(s => TR2Message.GetMessageFromBytes(s.data)).Where(m => m.type == type).ToArray();
	}

	static void Invite(string id, bool autoAccept)
	{
		PlayGamesPlatform.DeliverInvitation(new Invitation(id, new Participant("p2", "Bob", null)), autoAccept);
	}

	/// <summary>
	/// Loads the race level, asks for an automatch, lets the opponent in, then runs one frame so
	/// the level reacts; master picks which side of the sync this device plays.
	/// </summary>
	static void Join(bool master)
	{
		Load("Multiplayer");
		Click("UI/Title/Automatch");
		Room.JoinOpponent("p2", "Bob", !master);
		Host.Frame();
	}

	// The master past the sync, started by the opponent's first position.
	static void MasterRace()
	{
		Join(true);
		// The pong closes the sync: the master then sends the track and go, as
		// MasterSendsTheTrackTwiceThenStreamsPositions checks.
		Room.OpponentSends(false, Msg(Type.pingpong));
		Room.OpponentSends(false, Msg(Type.ninjaposition));
	}

	/// <summary>
	/// White on the left lane at x = -3, Black on the right at x = 3, side by side at z.
	/// </summary>
	static void Line(float z)
	{
		White.transform.position = new Vector3(-3f, 0f, z);
		Black.transform.position = new Vector3(3f, 0f, z);
	}

	static void Place(Component c, Vector3 p)
	{
		c.transform.position = p;
		Host.Frame();
	}

	/// <summary>
	/// The first T on the right half of the road (x &gt; 0), where Black runs; First throws if the
	/// road holds none.
	/// </summary>
	static T Built<T>() where T : Item
	{
		return Road.GetComponentsInChildren<T>().First(i => i.transform.position.x > 0f);
	}

	[Fact]
	public void InvitationPanelRejectsOrAcceptsIntoTheRace()
	{
		PlayGamesPlatform.playerName = "Ann";
		PlayGamesPlatform.playerImageUrl = "file:///ann.png";
		Load();
		Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
		Assert.Equal("Ann", AppManagers.Multi().PlayerName);
		Assert.Equal("file:///ann.png", AppManagers.Multi().PlayerAvatarUri);
		Invite("i1", false);
		Assert.True(At("UI/Invitation/Panel").activeSelf);
		Assert.Equal("From: Bob", At<Text>("UI/Invitation/Panel/From").text);
		// The open invitation panel pauses the game, and rejecting it sets timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Click("UI/Invitation/Panel/Reject");
		Assert.Equal(new[] { "i1" }, Room.declined);
		Assert.False(At("UI/Invitation/Panel").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Invite("i2", false);
		Click("UI/Invitation/Panel/Accept");
		// A second of frames lets the accept load the race level before the scene name is read.
		Host.Run(1f);
		Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { "i2" }, Room.accepted);
		Assert.True(At("UI/WaitingPanel").activeSelf);
	}

	[Fact]
	public void NobodySignedInToScoresIsNotTakenAsSignedIn()
	{
		SceneManager.LoadScene("Main");
		// Set after LoadScene but before Host.Run, so the level's Start methods run with the score
		// API off and no player name is taken.
		AppManagers.Score().enableScoreAPI = false;
		Host.Run(0.1f);
		Assert.Null(AppManagers.Multi().PlayerName);
	}

	[Fact]
	public void AutoAcceptedInvitationGoesStraightIn()
	{
		Load();
		Invite("i1", true);
		Assert.False(At("UI/Invitation/Panel").activeSelf);
		Host.Run(1f);
		Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { "i1" }, Room.accepted);
	}

	[Fact]
	public void MasterSendsTheTrackTwiceThenStreamsPositions()
	{
		Load("Multiplayer");
		Click("UI/Title/Automatch");
		Assert.True(At("UI/WaitingPanel").activeSelf);
		Assert.False(At("UI/WaitingPanel/InvitePanel").activeSelf);
		// After 10 s with no opponent, the invite panel appears inside the waiting panel.
		Host.Run(10.1f);
		Assert.True(At("UI/WaitingPanel/InvitePanel").activeSelf);
		Room.JoinOpponent("p2", "Bob", false);
		Host.Frame();
		Assert.Equal("Wait for sync...", Status);
		Assert.NotEmpty(Sent(Type.pingpong));
		// Cleared so only the master's reply to the pong is checked below.
		Room.sent.Clear();
		Room.OpponentSends(false, Msg(Type.pingpong));
		Assert.All(Room.sent, s => Assert.True(s.reliable));
		// Only types are compared: the sent track matches GetTrack, its first six entries are two
		// cubes, a door, a switcher, a teleporter and spikes in any order (sorted before
		// comparing), and the entries after them repeat those six.
		Kind[] kinds = Sent(Type.track).Select(m => m.item.type).ToArray();
		Assert.Equal(BlockManager.Instance.GetTrack().Select(i => i.type), kinds);
		Assert.Equal(new[] { Kind.cube, Kind.cube, Kind.Door, Kind.Switcher, Kind.Teleporter, Kind.Spikes }, kinds.Take(6).OrderBy(k => k));
		Assert.Equal(kinds.Take(6), kinds.Skip(6));
		Assert.Equal(Type.go, TR2Message.GetMessageFromBytes(Room.sent.Last().data).type);
		// 27 children: three before the items, then from index 3 pairs of an item and its mirror,
		// as TrackItemsMirrorTeleportSwitchMoveAndSlow walks them.
		Assert.Equal(27, Road.childCount);
		Room.OpponentSends(false, Msg(Type.ninjaposition));
		Assert.Equal("GO !!!", Status);
		Assert.False(At("UI/WaitingPanel").activeSelf);
		Room.sent.Clear();
		Host.Run(1f);
		// One second of frames after go gives between 9 and 11 position messages.
		Assert.InRange(Sent(Type.ninjaposition).Length, 9, 11);
	}

	[Fact]
	public void SlaveBuildsTheReceivedTrackAndHearsTheEnd()
	{
		Join(false);
		Assert.NotEmpty(Sent(Type.pingpong));
		ItemDescriber spikes = new ItemDescriber(Kind.Spikes, new Vector3(1.5f, 0f, 260f), Vector3.zero, Vector3.one, true);
		// The slave builds the received spikes at x 1.5 as road child 3 and its mirror at x -1.5
		// as child 4; the finish for this one-item track lies at z 275.
		Room.OpponentSends(true, new TR2Message(Type.track) { item = spikes }.GetSerializable());
		Assert.Equal("Receive track...", Status);
		Room.OpponentSends(true, Msg(Type.go));
		Assert.Equal("GO !!!", Status);
		Assert.Equal(new Vector3(1.5f, 0f, 260f), Road.GetChild(3).position);
		Assert.Equal(new Vector3(-1.5f, 0f, 260f), Road.GetChild(4).position);
		Assert.Equal(275f, GameObject.Find("Worlds/MultiplayerWorld/End").transform.position.z);
		Assert.NotEmpty(Sent(Type.ninjaposition));
		// dir in an end message names the sender's result: 1 from the opponent is its win, so this
		// side loses; 0 in PositionMessagesAreFilteredPulledSnappedAndEndTheRace gives "You Win".
		Room.OpponentSends(true, Msg(Type.end, dir: 1));
		Host.Run(0.5f);
		Assert.Equal("You Loose", At<Text>("UI/EndLevel/Result/ResultPanel/Text").text);
		Assert.Equal(1, Tools.Load<MultiplayerStats>("MultiplayerStats").defeats);
	}

	[Fact]
	public void OpponentLeavingWinsAndALoneRoomIsReported()
	{
		MasterRace();
		Room.OpponentLeaves();
		Host.Run(0.5f);
		Assert.Equal("You Win", At<Text>("UI/EndLevel/Result/ResultPanel/Text").text);
		Assert.Equal(1, Tools.Load<MultiplayerStats>("MultiplayerStats").victories);
		Assert.Equal("Bob", MultiPlayerLogic.currentMatch.opponentName);
		// When the opponent leaves, the master reports its own win with dir 1, in two end
		// messages.
		Assert.Equal(new[] { 1, 1 }, Sent(Type.end).Select(m => m.direction));
		// Console output is captured only around the reload, to catch the level's report that the
		// opponent left and the room closed.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Load("Multiplayer");
		Console.SetOut(console);
		Assert.Contains("your opponent leave the game!", output.ToString());
		Assert.False(Room.IsRoomConnected());
	}

	[Fact]
	public void SameDeviceTriggersSteerOneNinjaEachAndReplaysShareTheRecord()
	{
		Load("Multiplayer");
		Click("UI/Title/PVP");
		Assert.Equal(27, Road.childCount);
		int white = White.GetDirection(), black = Black.GetDirection();
		// A flips only White's direction; the InControl device's right trigger flips only Black's.
		Press(KeyCode.A);
		Assert.Equal(new[] { -white, black }, new[] { White.GetDirection(), Black.GetDirection() });
		InputManager.ActiveDevice.SetControl(InputControlType.RightTrigger, true);
		Host.Frame();
		Assert.Equal(-black, Black.GetDirection());
		// White one unit ahead of Black near z 490, so the run ends with player 1 first.
		White.transform.position = new Vector3(-3f, 0f, 490f);
		Black.transform.position = new Vector3(3f, 0f, 489f);
		RunToEnd();
		Assert.Equal("Player 1 win", At<Text>("UI/EndLevel/ResultPVP/ResultPanel/Text").text);
		Player.Restart(true);
		Host.Run(1f);
		// During the replay Black is moved 11 units forward and wins, leaving the match tally and
		// the saved stats at one win and one loss each.
		Place(Black, Black.transform.position + Vector3.forward * 11f);
		Host.Run(0.5f);
		Assert.Equal("Player 2 win", At<Text>("UI/EndLevel/ResultPVP/ResultPanel/Text").text);
		Assert.Equal(new[] { 1, 1 }, new[] { MultiPlayerLogic.currentMatch.victories, MultiPlayerLogic.currentMatch.defeats });
		MultiplayerStats saved = Tools.Load<MultiplayerStats>("MultiplayerStats");
		Assert.Equal(new[] { 1, 1 }, new[] { saved.victories, saved.defeats });
	}

	[Fact]
	public void TrackItemsMirrorTeleportSwitchMoveAndSlow()
	{
		Load("Multiplayer");
		Click("UI/Title/PVP");
		NinjasManager.Instance.distanceToWin = 1000f;
		// From child 3 on, each pair is one item and its mirror: opposite x and a different
		// colour.
		for (int i = 3; i < Road.childCount; i += 2)
		{
			Item a = Road.GetChild(i).GetComponent<Item>(), b = Road.GetChild(i + 1).GetComponent<Item>();
			Assert.Equal(-a.transform.position.x, b.transform.position.x);
			Assert.NotEqual(a.colorType, b.colorType);
		}
		Door door = Built<Door>();
		float top = 0f;
		// Over 60 frames the door rises to a height between 2.9 and 3.
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			top = Mathf.Max(top, door.transform.position.y);
		}
		Assert.InRange(top, 2.9f, 3f);
		Teleporter teleporter = Built<Teleporter>();
		// Place sets the position and runs one frame; Black comes out at the teleporter's target
		// and the teleporter effect plays.
		Place(Black, teleporter.transform.position);
		Assert.Equal(teleporter.target.transform.position, Black.transform.position);
		Assert.True(NinjasManager.Instance.teleporterEffect.isPlaying);
		Switcher switcher = Built<Switcher>();
		Place(Black, switcher.transform.position);
		// Stepping on the switcher turns its onOffItem off.
		Assert.False(switcher.onOffItem.isOn);
		Item spikes = Road.GetComponentsInChildren<Item>().First(i => i.CompareTag("Spikes") && i.transform.position.x > 0f);
		// One unit before the spikes: after one frame they are hidden and Black's run animation
		// drops to 0.3 of forwardSpeed, then climbs back to between 1 and 1.03 of it within a
		// second.
		Place(Black, spikes.transform.position - Vector3.forward);
		Animator run = Black.GetComponent<Animator>();
		Assert.False(spikes.gameObject.activeSelf);
		Assert.Equal(Black.forwardSpeed * 0.3f, run.speed, 3);
		Host.Run(1f);
		Assert.InRange(run.speed, Black.forwardSpeed, Black.forwardSpeed * 1.03f);
	}

	[Fact]
	public void PositionMessagesAreFilteredPulledSnappedAndEndTheRace()
	{
		MasterRace();
		Line(100f);
		byte[] older = Msg(Type.ninjaposition, 105f, 1), newer = Msg(Type.ninjaposition, 110f, -1);
		// The newer message (z 110, dir -1) arrives before the older one (z 105, dir 1); the older
		// unreliable one changes nothing, and both ninjas end at z 110.
		Room.OpponentSends(false, newer);
		Room.OpponentSends(false, older);
		Assert.Equal(-1, White.GetDirection());
		Assert.Equal(new Vector3(-3f, 0f, 110f), White.transform.position);
		Assert.Equal(110f, Black.transform.position.z);
		// The same older message sent reliably sets White's direction to 1 but leaves z at 110.
		Room.OpponentSends(true, older);
		Assert.Equal(1, White.GetDirection());
		Assert.Equal(110f, White.transform.position.z);
		Line(200f);
		// A gap of 14 leaves White at 200 on arrival, while a gap of 16 moves it to 216 at once.
		Room.OpponentSends(false, Msg(Type.ninjaposition, 214f));
		Assert.Equal(200f, White.transform.position.z);
		Room.OpponentSends(false, Msg(Type.ninjaposition, 216f));
		Assert.Equal(216f, White.transform.position.z);
		// After moods 1, 2 and -1, Player1's avatar shows moods[1].
		Room.OpponentSends(true, Msg(Type.mood, dir: 1));
		Room.OpponentSends(true, Msg(Type.mood, dir: 2));
		Room.OpponentSends(true, Msg(Type.mood, dir: -1));
		Assert.Same(MultiPlayer.Instance.moods[1], At<Image>("UI/Player1/Avatar/Mood").sprite);
		Room.OpponentSends(true, Msg(Type.end, dir: 0));
		Host.Run(0.5f);
		Assert.Equal("You Win", At<Text>("UI/EndLevel/Result/ResultPanel/Text").text);
		// The room is still open: the level restarts the race and both avatars show it.
		Load("Multiplayer");
		// One win gives "1 - 0"; the opponent Bob fills Player1 and this device, with no name set,
		// shows as "Player".
		Assert.Equal(new[] { "Bob", "1 - 0", "Player" }, new[] { "UI/Player1/Avatar/Name", "UI/Player1/Avatar/Score", "UI/Player2/Avatar/Name" }.Select(p => At<Text>(p).text));
	}

	[Fact]
	public void TrackMessageKeepsANestedItemThroughTheWire()
	{
		ItemDescriber cube = new ItemDescriber(Kind.cube, new Vector3(0f, 0f, 10f), Vector3.zero, Vector3.one, false);
		ItemDescriber switcher = new ItemDescriber(Kind.Switcher, new Vector3(1.5f, 0f, 20f), new Vector3(0f, 90f, 0f), new Vector3(2f, 1f, 1f), true, cube);
		TR2Message back = TR2Message.GetMessageFromBytes(new TR2Message(Type.track) { item = switcher }.GetSerializable());
		Assert.Equal(Type.track, back.type);
		// Both describers go through Tools.SerializeObject and are compared, which covers the
		// nested cube as well as the switcher's own position, rotation and scale.
		Assert.Equal(Tools.SerializeObject(switcher), Tools.SerializeObject(back.item));
	}

	[Fact]
	public void MirroredBuildTakesTheOtherLaneAndColour()
	{
		Load("Multiplayer");
		// The fifth argument picks the colour: false builds Black unmirrored, and a mirrored build
		// flips both lane and colour, so true mirrored also gives Black at x -2.
		GameObject main = new ItemDescriber(Kind.Spikes, new Vector3(2f, 0f, 50f), Vector3.zero, Vector3.one, true).Build(Vector3.zero, Road, true);
		ItemDescriber black = new ItemDescriber(Kind.Spikes, new Vector3(2f, 0f, 50f), Vector3.zero, Vector3.one, false);
		Assert.Equal(new Vector3(-2f, 0f, 50f), main.transform.position);
		Assert.Equal(Tags.ColorType.Black, main.GetComponent<Item>().colorType);
		Assert.Equal(Tags.ColorType.Black, black.Build(Vector3.zero, Road).GetComponent<Item>().colorType);
		Assert.Equal(Tags.ColorType.White, black.Build(Vector3.zero, Road, true).GetComponent<Item>().colorType);
	}

	[Fact]
	public void EmptyStatusTextHidesTheLabel()
	{
		Load("Multiplayer");
		// An empty status hides the label; a non-empty one shows it again.
		MultiPlayer.Instance.SetMultiStatus("");
		Assert.False(At("UI/Status").activeSelf);
		MultiPlayer.Instance.SetMultiStatus("Pong...");
		Assert.True(At("UI/Status").activeSelf);
	}
}
