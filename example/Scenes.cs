// The scenes, built in code with every field that the scripts read wired, and registered with the engine
// stand-in so that Application.LoadLevel opens them.
using System;
using GameGlobalInfo;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The tests and Show report the first of these names that is playing; GamePlay makes the first
	/// three loop.
	/// </summary>
	public static readonly string[] Clips = { "PlayerWalk", "LeftRound", "RightRound", "Eat", "Jump", "Death" };
	/// <summary>
	/// Each scene build sets these: click searches scripts in order, and Show lists windows. Only
	/// GamePlay sets player and path, and both keep pointing at its objects after another scene
	/// opens; those objects are then destroyed, so their bool test is false.
	/// </summary>
	public static MonoBehaviour[] scripts = new MonoBehaviour[0];
	public static GameObject[] windows = new GameObject[0];
	public static PlayerController player;
	public static Path2 path;

	public static void Register()
	{
		Engine.scenes["MainMenu"] = MainMenu;
		Engine.scenes["Loading"] = () => Make<LoadingScript>("Loading");
		// Its scripts are not in this project.
		Engine.scenes["SelectLevel"] = () => { };
		Engine.scenes["GamePlay"] = GamePlay;
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// AddComponent calls Awake at once, so Awake sees none of the fields that the caller sets on
	/// the returned component afterwards.
	/// </summary>
	static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

	static GameObject Place(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		var o = Make(name, parent, true, tag);
		o.transform.position = position;
		return o;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void MainMenu()
	{
		var menu = Make<MainScript>("MainScript");
		// The windows line lists the windows in this order; of them, only ExitWin starts hidden.
		windows = new[] { menu.MainWin = Make("MainWin"), menu.ExitWin = Make("ExitWin", null, false), menu.G1 = Make("G1"), menu.G2 = Make("G2"), menu.G3 = Make("G3") };
		menu.soundSprite = Make<UIButton>("SoundButton");
		var gui = Make("GuiScale");
		gui.AddComponent<GuiScale>();
		// These are laid out for 800x480; GuiScale refits them to the actual screen size.
		Make<GUITexture>("Logo", gui).pixelInset = new Rect(300, 340, 200, 100);
		var title = Make<GUIText>("Title", gui);
		title.pixelOffset = new Vector2(400, 300);
		title.fontSize = 20;
		Make<ADManager>("ADManager");
		scripts = new MonoBehaviour[] { menu };
	}

	static void GamePlay()
	{
		var whale = Make("Whale");
		var p = player = whale.AddComponent<PlayerController>();
		var kill = whale.AddComponent<KillScript>();
		kill.playerCtl = p;
		whale.AddComponent<Rigidbody>();
		whale.AddComponent<Collider>();
		// The clips added below are 1 s long, except Death at 4 s; PlayerWalk, LeftRound and
		// RightRound loop, and the rest stop at their end.
		p.playerAnimation = whale.AddComponent<Animation>();
		// Death lasts past the 3 s before the fail window freezes the game.
		for (int i = 0; i < Clips.Length; i++)
			p.playerAnimation.AddClip(new AnimationClip { length = Clips[i] == "Death" ? 4 : 1, wrapMode = i < 3 ? WrapMode.Loop : WrapMode.Once }, Clips[i]);
		// One AudioSource serves all three fields, so every sound from both scripts is reported
		// through it.
		p.gameAudioSource = kill.whaleAudio = kill.killAudioSrc = whale.AddComponent<AudioSource>();
		p.playerVoice = Clip("voice");
		p.breakSound = kill.breakSound = Clip("break");
		kill.deaManVoice = Clip("man cry");
		kill.deaWomanVoice = Clip("woman cry");
		// The particle systems are children of the whale and report their own object's name when
		// played.
		kill.bloodPaticle = Make<ParticleSystem>("Blood", whale);
		kill.killWaterPaticle = Make<ParticleSystem>("Splash", whale);
		kill.deckPaticle = Make<ParticleSystem>("DeckPieces", whale);
		p.waterParticle = Make("Wake", whale);
		p.myTouchController = kill.myTouchController = Make<TouchController>("TouchController");

		// Only Controls starts active; a field that both scripts have points at the same window
		// object.
		windows = new[] {
			p.uiControlls = kill.uiControlls = Make("Controls"),
			p.pauseWin = Make("PauseWin", null, false),
			p.exitWin = Make("ExitWin", null, false),
			p.FailedWin = kill.FailedWin = Make("FailedWin", null, false),
			p.CongratWin = kill.CongratWin = Make("CongratWin", null, false),
			kill.lastCongratWin = Make("LastCongratWin", null, false) };
		p.fadePlane = kill.fadePlane = Make("FadePlane");
		p.fadePlane.AddComponent<Renderer>();
		p.LevelLabel = Make<UILabel>("LevelLabel", null, false);
		p.timeSlider = kill.timeSlider = Make<UISlider>("TimeSlider");
		p.swimmanScorePos = (p.swimmanScore = Make<UILabel>("SwimCounter", null, false)).gameObject;
		p.boatmanScorePos = (p.boatmanScore = Make<UILabel>("BoatCounter", null, false)).gameObject;
		p.yachtmanScorePos = (p.yachtmanScore = Make<UILabel>("YachtCounter", null, false)).gameObject;
		p.beachmanScorePos = (p.beachmanScore = Make<UILabel>("BeachCounter", null, false)).gameObject;
		p.housemanScorePos = (p.housemanScore = Make<UILabel>("HouseCounter", null, false)).gameObject;
		p.scorePos1 = Place("ScorePos1", new Vector3(-300, 200, 0)).transform;
		p.scorePos2 = Place("ScorePos2", new Vector3(-300, 160, 0)).transform;
		p.TargetTexture = new Texture2D(64, 64);

		// Level i starts at x = 1000 i facing +z; its set holds one more person than each quota, men and
		// women in turn, ahead of the start.
		var quotas = new[] { GlobalInfo.swimmanKills, GlobalInfo.boatmanKills, GlobalInfo.yachtmanKills, GlobalInfo.beachmanKills, GlobalInfo.housemanKills };
		string[] kinds = { "Swim", "Boat", "Yacht", "Beach", "House" };
		p.playerStartPositions = new Transform[5];
		p.levelSets = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			var start = p.playerStartPositions[i] = Place("Start" + (i + 1), new Vector3(i * 1000, 0, 0)).transform;
			var set = p.levelSets[i] = Make("Level" + (i + 1), null, false);
			// n numbers every person of the level across all kinds and sets the layout: x cycles
			// through -8, -4, 0, 4, 8 while z grows by 3 per person, so n = 6 stands at (-4, 0,
			// 38) from the start.
			int n = 0;
			for (int k = 0; k < 5; k++)
				for (int q = 0; quotas[k][i] > 0 && q <= quotas[k][i]; q++, n++)
				{
					// An even q makes a man and an odd q a woman. A quota of 3 runs q from 0 to 3,
					// giving Man, Woman, Man, Woman; a quota of 0 places nobody.
					string tag = kinds[k] + (q % 2 == 0 ? "Man" : "Woman");
					var person = Place(tag, start.position + new Vector3(n % 5 * 4 - 8, 0, 20 + n * 3), set, tag);
					// Being a trigger, a person makes Touch send OnTriggerEnter when hit.
					person.AddComponent<Collider>().isTrigger = true;
					person.AddComponent<ManScript>().man = Place("man", person.transform.position, person, "TargetMan");
				}
		}
		Place("Building", new Vector3(-50, 0, 0), null, "Building").AddComponent<Collider>().isTrigger = true;
		Place("Deck", new Vector3(-60, 0, 0), null, "Deck").AddComponent<Collider>().isTrigger = true;
		// Plane has a solid collider, so hit and leave send collision messages to the whale.
		Place("Plane", new Vector3(0, -5, 0), null, "Plane").AddComponent<Collider>();
		// This stands 1.5 to the right of Start2. With the default collider radius of 1, a whale
		// at that start is outside the block, but a ray to its right passes within 1 of the
		// block's centre.
		Place("Block_R", new Vector3(1001.5f, 0, 0), null, "Block_R").AddComponent<Collider>();
		path = Make<Path2>("Path2");
		path.pointA = new[] { Place("Point1", new Vector3(0, 0, 0)).transform, Place("Point2", new Vector3(10, 0, 10)).transform, Place("Point3", new Vector3(20, 0, 0)).transform };

		// The camera stands 5 up and 10 behind the chosen level's start, pitched 20 degrees down;
		// a selLevelNo above 4 uses the last start.
		var camera = Place("Camera", p.playerStartPositions[Math.Min(GlobalInfo.selLevelNo, 4)].position + new Vector3(0, 5, -10), null, "MainCamera");
		camera.transform.rotation = Quaternion.AngleAxis(20, new Vector3(1, 0, 0));
		camera.AddComponent<Camera>();
		Make<ADManager>("ADManager");
		// A click tries the PlayerController before the KillScript.
		scripts = new MonoBehaviour[] { p, kill };
	}
}
