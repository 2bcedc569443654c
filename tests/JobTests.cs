/*
 * xUnit tests that play the example scenes through Program.Run, the parser the console uses, and
 * then read the state the scripts leave behind: active windows, counters, the whale's clip and
 * velocity, and Engine.reports. All of that state is static and shared by every test. For that
 * reason the assembly attribute runs the tests one at a time, and the constructor, which xUnit
 * calls before each test, puts back the settings any test changes. Level loads a level through
 * selLevelNo, and game time passes only through wait commands, at 0.02 s a frame.
 */
using System.Linq;
using GameGlobalInfo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the start builds with the start's own commands. Tests share the engine and
/// GlobalInfo, so each begins by resetting what any of them sets.
/// </summary>
public class JobTests
{
	public JobTests()
	{
		Scenes.Register();
		GlobalInfo.selLevelNo = 0;
		GlobalInfo.soundFlag = true;
		GlobalInfo.hideBanner = false;
		// The getMaxLevel checks start from this MaxLevel of 0.
		PlayerPrefs.SetInt("MaxLevel", 0);
		TouchController.axes.Clear();
		Screen.width = 800;
		Screen.height = 480;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Engine.quit = false;
		Engine.reports.Clear();
	}

	static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Program.Run(command);
	}

	/// <summary>
	/// selLevelNo must be set before the load, because the GamePlay build reads it to place the
	/// camera.
	/// </summary>
	static void Level(int index)
	{
		GlobalInfo.selLevelNo = index;
		Run("load GamePlay");
	}

	/// <summary>
	/// These five hits meet level 1's quotas of three swimmers and two boat people; each hit takes
	/// the nearest person with that tag.
	/// </summary>
	static void CompleteLevel1() => Run("hit SwimMan", "hit SwimWoman", "hit SwimMan", "hit BoatMan", "hit BoatWoman");

	static PlayerController Player => Scenes.player;
	/// <summary>
	/// This cast is valid only while MainMenu is loaded, when scripts holds just the MainScript.
	/// </summary>
	static MainScript Menu => (MainScript)Scenes.scripts[0];
	/// <summary>
	/// Active windows are listed in the scene's order, such as "MainWin, G1, G2, G3".
	/// </summary>
	static string Windows => string.Join(", ", Scenes.windows.Where(o => o.activeSelf).Select(o => o.name));
	static string Clip => Scenes.Clips.FirstOrDefault(Player.playerAnimation.IsPlaying);
	static Vector3 Velocity => Player.GetComponent<Rigidbody>().velocity;
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	/// <summary>What a pause took away is back: controls, time, the stick, a clear overlay and the music.</summary>
	static void AssertPlayingAgain()
	{
		// Comparing tuples puts several checks in one assertion, so a failure shows every value at
		// once.
		Assert.Equal(("Controls", 1f, true), (Windows, Time.timeScale, Player.myTouchController.gameObject.activeSelf));
		Assert.Equal((0f, "music on"), (Player.fadePlane.GetComponent<Renderer>().material.color.a, Engine.reports.Last()));
	}

	[Fact]
	public void Job01_SoundFollowsTheFlagAndPressSoundFlipsIt()
	{
		GlobalInfo.soundFlag = false;
		Run("load MainMenu");
		Assert.Equal((0f, "sound off"), (AudioListener.volume, Menu.soundSprite.normalSprite));
		Run("click PressSound");
		Assert.Equal((1f, "sound"), (AudioListener.volume, Menu.soundSprite.normalSprite));
	}

	[Fact]
	public void Job02_LoadSelectLevelShowsAnAdAndOpensSelectLevel()
	{
		Run("load MainMenu", "click LoadSelectLevel");
		Assert.True(Engine.reports.Contains("ad interstitial") && GlobalInfo.hideBanner);
		Assert.Equal("SelectLevel", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_ExitButtonsQuitThroughTheAdServiceAndNoGoesBack()
	{
		Run("load MainMenu");
		Menu.MainWin.SetActive(false);
		Menu.ExitWin.SetActive(true);
		Run("click PressNo");
		Assert.Equal("MainWin, G1, G2, G3", Windows);
		Run("click ShowExitWin", "click PressYes");
		Assert.Equal(new[] { "ad exit", "quit", "ad exit", "quit" }, Engine.reports);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Job04_MoreRateAndClosingThePictures()
	{
		Run("load MainMenu", "click PressMore", "click PressRate", "click ClossGG");
		Assert.Equal(new[] { "ad more games", "ad rate" }, Engine.reports);
		Assert.Equal("MainWin, G3", Windows);
		Run("click ClossImage");
		Assert.Equal("MainWin", Windows);
	}

	[Fact]
	public void Job05_GuiScaleFitsThe800x480LayoutToTheScreen()
	{
		// 400x960 is half the width and twice the height of 800x480. The logo's (300, 340, 200,
		// 100) becomes (150, 680, 100, 200), the title offset (400, 300) becomes (200, 600), and
		// font size 20 follows the smaller factor down to 10.
		Screen.width = 400;
		Screen.height = 960;
		Run("load MainMenu");
		Assert.Contains("Logo: inset (x:150.0, y:680.0, width:100.0, height:200.0)", Program.Show());
		Assert.Contains("Title: offset (200.0, 600.0), font size 10", Program.Show());
	}

	[Fact]
	public void Job06_LoadingOpensGamePlay()
	{
		// The Loading script loads GamePlay, and Step runs the new scene's first frame, so this
		// one command is enough.
		Run("load Loading");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.True(Player.levelSets[0].activeSelf);
	}

	[Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4)]
	public void Job07_ALevelStartsWithItsSetCountersTimerAndLabel(int level)
	{
		Level(level);
		var labels = new[] { Player.swimmanScore, Player.boatmanScore, Player.yachtmanScore, Player.beachmanScore, Player.housemanScore };
		var quotas = new[] { GlobalInfo.swimmanKills, GlobalInfo.boatmanKills, GlobalInfo.yachtmanKills, GlobalInfo.beachmanKills, GlobalInfo.housemanKills };
		for (int k = 0; k < 5; k++)
			Assert.Equal(quotas[k][level] > 0 ? quotas[k][level] + " / 0" : null, labels[k].gameObject.activeSelf ? labels[k].text : null);
		Assert.Equal(level, System.Array.FindIndex(Player.levelSets, set => set.activeSelf));
		Assert.Equal(Player.playerStartPositions[level].position.x, Player.transform.position.x);
		Assert.True(Player.timeSlider.value > 0.99f && Engine.reports.Contains("music on"));
		Assert.Equal((true, "Level " + (level + 1)), (Player.LevelLabel.gameObject.activeSelf, Player.LevelLabel.text));
		Run("wait 0.8");
		Assert.False(Player.LevelLabel.gameObject.activeSelf);
	}

	[Fact]
	public void Job08_TheStickSwimsAndTurnsTheWhaleWithAWakeOffTheGround()
	{
		Level(0);
		Run("stick Vertical 1", "wait 0.5");
		// At 800 × 0.02 = 16 units a frame, 25 frames would carry the whale 400 along z; the check
		// asks only for more than 300.
		Assert.Equal(800f, Velocity.z);
		Assert.True(Player.transform.position.z > 300 && Player.waterParticle.activeSelf);
		Run("stick Horizontal -1", "wait 0.5");
		Assert.Equal("LeftRound", Clip);
		// A forward.x below -0.4 means the whale has turned left by more than about 24 degrees.
		Assert.True(Player.transform.forward.x < -0.4f);
		Run("stick Horizontal 0.5", "hit Plane");
		Assert.Equal("PlayerWalk", Clip);
		Assert.False(Player.waterParticle.activeSelf);
	}

	[Fact]
	public void Job09_UpArrowRunsFor0_7SecondsThenWalks()
	{
		Level(0);
		Run("key UpArrow");
		Assert.Equal((3500f, 7f), (Velocity.z, Player.playerAnimation["PlayerWalk"].speed));
		Run("wait 0.6");
		// Checks at 0.6 s and 0.8 s bracket the 0.7 s run from both sides.
		Assert.Equal(3500f, Velocity.z);
		Run("wait 0.2");
		Assert.Equal((0f, 1f), (Velocity.z, Player.playerAnimation["PlayerWalk"].speed));
	}

	[Fact]
	public void Job10_AJumpKeepsForwardSpeedForItsClip()
	{
		Level(0);
		Run("click Jump");
		Assert.Equal(("Jump", 800f), (Clip, Velocity.z));
		// The Jump clip lasts 1 s, so 1.1 s later the whale walks again with no forward speed.
		Run("wait 1.1");
		Assert.Equal(("PlayerWalk", 0f), (Clip, Velocity.z));
	}

	[Fact]
	public void Job11_PlayerVoice()
	{
		Level(0);
		Run("click OnPlayerVoice");
		Assert.Equal("sound voice", Engine.reports.Last());
	}

	[Fact]
	public void Job12_EatingAPersonCountsItAddsTimeAndSplashesOnlyInWater()
	{
		Level(0);
		// Twenty seconds lower the slider, which leaves room below 1 for the 0.3 that an eaten
		// person adds.
		Run("wait 20");
		float time = Player.timeSlider.value;
		Engine.reports.Clear();
		Run("hit SwimWoman");
		Assert.Equal("Eat", Clip);
		Assert.Equal(new[] { "sound woman cry", "particles Splash", "particles Blood" }, Engine.reports);
		Assert.Equal(("3 / 1", 1), (Player.swimmanScore.text, Count("SwimWoman")));
		Assert.Equal(time + 0.3f, Player.timeSlider.value, 2);
		// Once the whale is on the ground, the next eat gives blood but no splash.
		Run("hit Plane");
		Engine.reports.Clear();
		Run("hit SwimMan");
		Assert.Equal(new[] { "sound man cry", "particles Blood" }, Engine.reports);
	}

	[Fact]
	public void Job13_MeetingEveryQuotaEndsTheLevelAfterASecond()
	{
		Level(0);
		CompleteLevel1();
		// Checks at 0.9 s and 1.1 s bracket the one-second delay before the congratulation window;
		// by the second check MaxLevel has risen to 1.
		Run("wait 0.9");
		Assert.Equal(("Controls", 0), (Windows, GlobalInfo.getMaxLevel()));
		Run("wait 0.2");
		Assert.Equal(("CongratWin", 0f, 1), (Windows, Time.timeScale, GlobalInfo.getMaxLevel()));
		Assert.Equal(0.7f, Player.fadePlane.GetComponent<Renderer>().material.color.a, 3);
	}

	[Fact]
	public void Job14_TimeOutKillsTheWhaleAndFailsThreeSecondsLater()
	{
		Level(0);
		// Checks at 39.9 s and 40.1 s bracket a 40 s limit. The fail window then comes about 3 s
		// after death: it is not open at 42.9 s but is open by 43.3 s.
		Run("wait 39.9");
		Assert.Equal("PlayerWalk", Clip);
		Run("wait 0.2");
		Assert.Equal("Death", Clip);
		Run("wait 2.8");
		Assert.Equal("Controls", Windows);
		Run("wait 0.4");
		Assert.Equal(("FailedWin", 0f), (Windows, Time.timeScale));
	}

	[Fact]
	public void Job15_BuildingAndDeckBreak()
	{
		Level(0);
		Engine.reports.Clear();
		Run("hit Building", "hit Deck");
		Assert.Equal(new[] { "sound break", "sound break", "sound break", "particles DeckPieces" }, Engine.reports);
		// The deck is gone between 0.3 s and 0.5 s after the hit.
		Run("wait 0.3");
		Assert.Equal(1, Count("Deck"));
		Run("wait 0.2");
		Assert.Equal(0, Count("Deck"));
	}

	[Fact]
	public void Job16_ThePlaneSetsTheGroundFlagWhileTouched()
	{
		Level(0);
		Run("hit Plane");
		Assert.True(GlobalInfo.groundFlag);
		Run("leave Plane");
		Assert.False(GlobalInfo.groundFlag);
	}

	[Fact]
	public void Job17_ABlockOnTheRightPushesTheWhaleBack()
	{
		// Level 2 starts at x = 1000, 1.5 from Block_R, so the whale is pushed back along z within
		// ten frames.
		Level(1);
		Run("wait 0.2");
		Assert.True(Player.transform.position.z < -0.5f);
	}

	[Fact]
	public void Job18_MarkersStandOverPeopleAheadOnly()
	{
		Level(0);
		Assert.Equal(7, Engine.drawn.Count);
		Assert.Equal(30.72f, Engine.drawn[0].width, 2);
		// After turning right for 2 s, nobody is ahead of the whale, so no marker is drawn.
		Run("stick Horizontal 1", "wait 2");
		Assert.Empty(Engine.drawn);
	}

	[Fact]
	public void Job19_PauseFreezesTheGameAndResumeUndoesIt()
	{
		Level(0);
		Engine.reports.Clear();
		Run("key Escape");
		Assert.Equal(("PauseWin", 0f, false), (Windows, Time.timeScale, Player.myTouchController.gameObject.activeSelf));
		Assert.Equal(new[] { "ad interstitial", "music off" }, Engine.reports);
		Run("click GameResume");
		AssertPlayingAgain();
	}

	[Fact]
	public void Job20_ReplayRetryNextLevelAndMainMenu()
	{
		Level(0);
		Run("click Replay", "click Retry", "click NextLevel");
		// Each of the three buttons reloads GamePlay, and NextLevel moves on to level 2.
		Assert.Equal(3, Engine.reports.Count(r => r == "load GamePlay"));
		Assert.True(Player.levelSets[1].activeSelf);
		Run("click LoadMainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Job21_ExitWindowAndQuitting()
	{
		Level(0);
		Run("click GamePause", "click ShowExit");
		Assert.Equal("ExitWin", Windows);
		Run("click quitNoButtonPress");
		AssertPlayingAgain();
		Engine.reports.Clear();
		Run("click quitYesButtonPress", "click Exit");
		Assert.Equal(new[] { "quit", "ad exit", "quit" }, Engine.reports);
	}

	[Fact]
	public void Job22_NumberKeysRestartAtTheirLevelAndSixDoesNothing()
	{
		Level(0);
		Run("key Alpha3");
		Assert.Equal((2, true), (GlobalInfo.selLevelNo, Player.levelSets[2].activeSelf));
		var player = Player;
		// The PlayerController is unchanged, which shows the scene was not reloaded.
		Run("key Alpha6");
		Assert.Equal(2, GlobalInfo.selLevelNo);
		Assert.Same(player, Player);
	}

	[Fact]
	public void Job23_ThePathDrawsRedLinesBetweenItsPointsWhileDebugging()
	{
		Level(0);
		var path = Scenes.path;
		Assert.Equal(3, path.Length);
		// The red lines join consecutive points, giving two lines for three points.
		Assert.Equal(new[] { (path.GetPoint(0), path.GetPoint(1), Color.red), (path.GetPoint(1), path.GetPoint(2), Color.red) }, Engine.lines);
		path.isDebug = false;
		// One frame redraws the gizmos from empty, so the lines disappear once isDebug is off.
		Run("wait 0.02");
		Assert.Empty(Engine.lines);
	}

	[Fact]
	public void APersonCountsOnceAndACountNeverPassesItsQuota()
	{
		Level(0);
		// With every BoatMan's man switched off, the two BoatMan hits leave the boat count at 0.
		foreach (var boatman in GameObject.FindGameObjectsWithTag("BoatMan"))
			boatman.GetComponent<ManScript>().man.SetActive(false);
		Run("hit BoatMan", "hit BoatMan");
		Assert.Equal("2 / 0", Player.boatmanScore.text);
		// Four swimmers eaten against a quota of 3 stop the counter at 3 / 3, and with the boat
		// quota unmet the level does not end.
		Run("hit BoatWoman", "hit SwimMan", "hit SwimWoman", "hit SwimMan", "hit SwimWoman", "wait 1.1");
		Assert.Equal(("2 / 1", "3 / 3", "Controls"), (Player.boatmanScore.text, Player.swimmanScore.text, Windows));
	}

	[Fact]
	public void ContactsWhileReversingOrAfterTheLevelEndedChangeNothing()
	{
		Level(0);
		// A hit while reversing eats nobody, so both SwimMen remain.
		Run("stick Vertical -1", "hit SwimMan");
		Assert.Equal(("3 / 0", 2), (Player.swimmanScore.text, Count("SwimMan")));
		Run("stick Vertical 0");
		CompleteLevel1();
		Engine.reports.Clear();
		// After the level has ended, a further hit adds no report and leaves the person in place.
		Run("hit SwimWoman");
		Assert.Empty(Engine.reports);
		Assert.Equal(1, Count("SwimWoman"));
	}

	[Fact]
	public void JumpRunAndVoiceAreRefusedOnTheGroundOrAtTimeZero()
	{
		Level(0);
		Run("hit Plane", "click Jump");
		Assert.Equal("PlayerWalk", Clip);
		// 40.3 s passes the 40 s limit, so the whale is dead and refuses to jump, run or speak.
		Run("leave Plane", "wait 40.3");
		Engine.reports.Clear();
		Run("click Jump", "click RunPlayer", "click OnPlayerVoice");
		Assert.Equal("Death", Clip);
		Assert.Empty(Engine.reports);
	}

	[Fact]
	public void MaxLevelIsNeverLoweredAndTheLastLevelSavesNothing()
	{
		// A stored MaxLevel of 3 survives finishing level 1, and finishing the last level shows
		// LastCongratWin without changing it.
		PlayerPrefs.SetInt("MaxLevel", 3);
		Level(0);
		CompleteLevel1();
		Run("wait 1.1");
		Assert.Equal(("CongratWin", 3), (Windows, GlobalInfo.getMaxLevel()));
		Level(4);
		for (int i = 0; i < 5; i++)
			Run("hit HouseMan", "hit HouseWoman");
		Run("wait 1.1");
		Assert.Equal(("LastCongratWin", 3), (Windows, GlobalInfo.getMaxLevel()));
	}
}
