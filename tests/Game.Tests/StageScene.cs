using System;
using UnityEngine;

/// <summary>Test helper: what a Stage&lt;N&gt; scene holds, with the framework kept from the boot.</summary>
public static class StageScene
{
	/// <summary>
	/// Each of these names becomes an object with an AudioSource and a Player; the time-over test
	/// counts plays on "Alert".
	/// </summary>
	static readonly string[] gSounds = { "BGM", "Clear", "ClearPrincess", "GameOver", "PrincessVoice", "GobrinSound", "Walk", "Land",
		"Jump", "Fall", "CanonSound", "BogSound", "Zminus", "TreasurePopSound", "CutinBGM", "TimeUpSound", "Start", "FlameSound",
		"MedalSound", "Item", "Alert", "Zvanish" };

	/// <summary>Loads Stage aStage; aExtra adds the stage's traps and items. The Ready/Go intro is left to run.</summary>
	public static CharaControl Load(int aStage, Action aExtra = null)
	{
		Host.Build(() => Scenes.Framework("http://127.0.0.1:1/"));
		// The builder runs only when "Stage"+aStage is loaded, so the caller's extra objects land
		// in the same scene as the base objects.
		Host.Level("Stage" + aStage, () => { Build(); if (aExtra != null) aExtra(); });
		Application.LoadLevel("Stage" + aStage);
		Host.Step();
		Host.Step();
		// Princess exists only once the level builder has run, so it is looked up after the steps.
		return GameObject.Find("Princess").GetComponent<CharaControl>();
	}

	/// <summary>Loads the stage and lets the Ready/Go intro start the game.</summary>
	public static CharaControl Play(int aStage, Action aExtra = null)
	{
		CharaControl c = Load(aStage, aExtra);
		// The stage tests assert startGame is false straight after Load and true after these 160
		// frames.
		World.Steps(160);
		return c;
	}

	/// <summary>
	/// Each object gets a Renderer so that tests can read renderer.material.name; a null parent
	/// leaves the object at the scene root.
	/// </summary>
	public static GameObject Child(GameObject aParent, string aName)
	{
		GameObject go = new GameObject(aName);
		if (aParent != null) go.transform.parent = aParent.transform;
		go.AddComponent<Renderer>();
		return go;
	}

	public static GameObject Digits(GameObject aParent, params string[] aNames)
	{
		// Every named child shows a digit and gets its own set of ten "digit" materials.
		foreach (string name in aNames) Child(aParent, name).AddComponent<ShowNum>().mat = World.Materials("digit", 10);
		return aParent;
	}

	/// <summary>
	/// Stars returns the "Star" holder, so tests can reach Star1 to Star3 through FindChild.
	/// </summary>
	public static GameObject Stars(GameObject aParent)
	{
		GameObject star = Child(aParent, "Star");
		Child(star, "Star1"); Child(star, "Star2"); Child(star, "Star3");
		return star;
	}

	/// <summary>The digit material a ShowNum child shows, by path from aRoot.</summary>
	public static int Digit(string aRoot, params string[] aPath)
	{
		Transform t = GameObject.Find(aRoot).transform;
		foreach (string name in aPath) t = t.FindChild(name);
		// Cuts off the first five characters, the length of the "digit" prefix used by Digits, so
		// a material named digit7 gives 7.
		return int.Parse(t.renderer.material.name.Substring(5));
	}

	static void Build()
	{
		World.Camera();
		World.Button("Button", 0, 4);
		GameObject princess = new GameObject("Princess");
		CharaControl c = princess.AddComponent<CharaControl>();
		// The walk, jump, trap and pause times are kept under a second so moves finish within the
		// frame counts the tests step.
		c.walkTime = 0.2f; c.jumpTime = 0.4f; c.fallTime = 0.5f; c.gobrinTime = 0.5f; c.bahamutTime = 0.5f;
		c.pauseTime = 0.3f; c.canonTime = 0.5f; c.bogTime = 0.3f;
		Child(princess, "TapMe").AddComponent<Animator>().gameObject.AddComponent<TapMe>();
		Child(princess, "SpritePrincess").AddComponent<Animator>().gameObject.AddComponent<princessControl>();
		Child(null, "Available").AddComponent<MoveAvilable>().list = World.Materials("move", 2);
		GoalLightControl light = Child(null, "GoalLight").AddComponent<GoalLightControl>();
		// The light's key times are 0.5 and 1000, so only the first change happens within a test.
		light.key = new[] { 0.5f, 1000f };
		light.materials = World.Materials("light", 2);
		GameObject timer = Digits(new GameObject("Timer"), "1", "2");
		Child(timer, "Bar");
		timer.AddComponent<TimeCount>();
		new GameObject("GUI");
		GameObject clear = new GameObject("ClearGUI");
		clear.AddComponent<CreateClearData>().mat = World.Materials("mission", 2);
		Digits(Child(Child(clear, "ClearMission"), "TargetT"), "t1", "t2", "t3", "t4");
		Child(clear, "mission");
		// ClearTime also carries a GUIText, which the clear test compares with the timer formatted
		// to two decimals.
		Digits(Child(clear, "ClearTime"), "t1", "t2", "t3", "t4").AddComponent<GUIText>().gameObject.AddComponent<ShowClearTime>();
		for (int i = 1; i <= 3; i++) Child(clear, "Star" + i).AddComponent<TreasureStar>().mat = World.Materials("star", 3);
		new GameObject("GameOverGUI");
		GameObject pause = new GameObject("PauseGUI");
		PauseData data = pause.AddComponent<PauseData>();
		data.star = World.Materials("star", 2);
		data.mission = World.Materials("mission", 2);
		Stars(pause);
		Digits(Child(pause, "TargetTime"), "t1", "t2", "t3", "t4");
		Child(pause, "missionPict");
		World.Button("Resume", 0, -2, pause).AddComponent<ResumeMove>();
		new GameObject("Dispatch").AddComponent<GetSelected>();
		Child(null, "Cutin").AddComponent<CutinControler>().mat = World.Materials("cutin", 3);
		Child(null, "TimeUpCutin").AddComponent<CutinControler>().mat = World.Materials("timeup", 3);
		new GameObject("Zdec").AddComponent<LifeMinus>();
		new GameObject("NewRecord");
		GameObject treasure = new GameObject("TreasureGUI");
		Digits(treasure, "tr1", "tr2");
		Child(treasure, "TreasureGet").AddComponent<ChangeTreasure>().mat = World.Materials("treasure", 16);
		new GameObject("Stamp").AddComponent<Animator>();
		Child(null, "Count1").AddComponent<ShowNum>().mat = World.Materials("digit", 10);
		Child(null, "Count2").AddComponent<ShowNum>().mat = World.Materials("digit", 10);
		new GameObject("Boss").AddComponent<Animator>();
		new GameObject("Sweat").AddComponent<Animator>();
		foreach (string name in gSounds)
		{
			GameObject sound = new GameObject(name);
			sound.AddComponent<AudioSource>();
			sound.AddComponent<Player>();
		}
		GameObject ready = new GameObject("ReadyGo");
		StageStart start = Child(ready, "Ready").AddComponent<StageStart>();
		start.matReady = World.Materials("ready", 3);
		start.matGo = World.Materials("go", 2);
		Child(null, "Warning").AddComponent<Warning>();
		new GameObject("AlertSound").AddComponent<AlertSound>();
		// Life1 to Life3 get borders 1 to 3; the trap test expects Life3 to vanish when life drops
		// from 3 to 2.
		for (int i = 1; i <= 3; i++) new GameObject("Life" + i).AddComponent<Animator>().gameObject.AddComponent<LifeChecker>().border = i;
	}

}
