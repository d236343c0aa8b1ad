/*
 * Plays stages built by StageScene and checks the results. Taps walk the princess one cell and
 * swipes jump two. Traps and items are placed on cells through the aExtra hook. Results are read
 * from CharaControl fields, scene objects and the SQLite ranking and archievement tables. Most
 * tests reach a cell quickly by writing both position and destination.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	static void Swipe()
	{
		// A drag from y 100 to y 400, a frame per phase, reads as a swipe and jumps two cells.
		Host.Touch(TouchPhase.Began, 100, 100);
		Host.Step();
		Host.Touch(TouchPhase.Ended, 100, 400);
		Host.Step();
	}

	/// <summary>
	/// Copies the two coordinates so the assertion compares values rather than the live array.
	/// </summary>
	static int[] Cell(CharaControl c) { return new[] { c.position[0], c.position[1] }; }

	// Job 9: Ready/Go, a tap walks one cell, a swipe jumps two, the corner turns, the goal clears.
	[Fact]
	public void PlayingToTheGoalClearsTheStageAndSavesIt()
	{
		World.Reset();
		CharaControl c = StageScene.Load(1);
		// The map has 14 cells along x, indices 0 to 13.
		Assert.Equal(14, c.map.Length);
		Assert.False(c.startGame);
		World.Steps(160);
		Assert.True(c.startGame);
		Assert.False(GameObject.Find("Ready"));

		World.Tap(100, 100);
		World.Steps(15);
		Assert.Equal(new[] { 1, 0 }, Cell(c));
		Swipe();
		World.Steps(30);
		Assert.Equal(new[] { 3, 0 }, Cell(c));

		// Position and destination are both set, so the princess stays at x 12 instead of walking
		// back.
		c.position[0] = 12; c.destination[0] = 12;
		World.Tap(100, 100);
		World.Steps(15);
		World.Tap(100, 100);
		World.Steps(15);
		// The first tap reaches x 13 and the second turns the corner to z 1.
		Assert.Equal(new[] { 13, 1 }, Cell(c));

		c.position[1] = 9; c.destination[1] = 9;
		Swipe();
		World.Steps(30);
		Assert.True(c.clearStage);
		// The timer is read when the stage clears; after 150 frames the clear panel and the
		// ranking row must hold the same value.
		float time = GameObject.Find("Timer").GetComponent<TimeCount>().floatTime;
		World.Steps(150);
		Assert.True(GameObject.Find("ClearGUI"));
		Assert.Equal(time.ToString("F2"), GameObject.Find("ClearTime").GetComponent<GUIText>().text);
		Assert.True(GameObject.Find("SpritePrincess").GetComponent<Animator>().GetBool("isGoal"));
		Assert.Equal("move0", GameObject.Find("Available").renderer.material.name);
		Assert.Equal(1, GameObject.Find("GoalLight").GetComponent<GoalLightControl>().section);
		Assert.Equal(1, GameObject.Find("Star3").GetComponent<TreasureStar>().state);
		Assert.Equal(2, c.stampState);
		Assert.False(GameObject.Find("NewRecord"));

		// The database is opened directly to check that the stage 1 time was written to ranking.
		SQLiteDB db = new SQLiteDB();
		db.Open(World.Database);
		SQLiteQuery q = new SQLiteQuery(db, "select * from ranking");
		Assert.True(q.Step());
		Assert.Equal(1, q.GetInteger("stageid"));
		Assert.Equal(time, (float)q.GetDouble("time"), 3);
		q.Release();
		db.Close();
		Assert.Equal(new[] { 1, 1, 1 }, Arcs(1));
		Assert.Equal(2, StageScene.Digit("ClearGUI", "ClearMission", "TargetT", "t1"));
		Assert.Equal(5, StageScene.Digit("ClearGUI", "ClearMission", "TargetT", "t2"));
	}

	/// <summary>
	/// Places a trap at cell (aX, aZ), as world x and z, with the Renderer from Child and an
	/// Animator beside T.
	/// </summary>
	static GameObject Trap<T>(string aName, string aTag, int aX, int aZ) where T : Component
	{
		GameObject go = StageScene.Child(null, aName);
		go.tag = aTag;
		go.transform.position = new Vector3(aX, 0, aZ);
		go.AddComponent<Animator>();
		go.AddComponent<T>();
		return go;
	}

	static void Walk(int aFrames = 15)
	{
		World.Tap(100, 100);
		World.Steps(aFrames);
	}

	// Job 10: a pit, a goblin's watched cell, a flame statue, a bog and a cannon on the path.
	[Fact]
	public void TrapsCostLivesAndMoveThePrincess()
	{
		World.Reset();
		GameObject goblin = null, sprite = null;
		BahamutControl flame = null;
		CharaControl c = StageScene.Play(1, () =>
		{
			// The pit's first key is 0.01 s, so it is open by the time the princess arrives.
			OpenFloorControl pit = Trap<OpenFloorControl>("Pit", "Untagged", 2, 0).GetComponent<OpenFloorControl>();
			pit.key = new[] { 0.01f, 1000f };
			pit.materials = World.Materials("floor", 2);
			goblin = Trap<GobrinControl>("Gobrin", "Gobrin", 0, 5);
			GobrinControl g = goblin.GetComponent<GobrinControl>();
			g.route = new[] { 0, 1 };
			g.LF_X = 4; g.RF_Z = 5; g.RB_Z = 6; g.LB_Z = 7;
			g.LF_R = new GameObject("LF_R"); g.RF_R = new GameObject("RF_R"); g.RB_R = new GameObject("RB_R"); g.LB_R = new GameObject("LB_R");
			goblin.GetComponent<Animator>().hostClip = "LF";
			flame = Trap<BahamutControl>("Bahamut", "Bahamut", 6, 0).GetComponent<BahamutControl>();
			flame.key = new[] { 0.01f, 0.02f, 0.03f, 1000f, 1001f, 1002f };
			flame.materials = World.Materials("flame", 6);
			flame.position = new[] { 6, 0 };
			flame.trapDestination = new[] { 5, 0 };
			sprite = StageScene.Child(flame.gameObject, "Sprite");
			SpriteControl sc = sprite.AddComponent<SpriteControl>();
			sc.key = flame.key;
			sc.materials = flame.materials;
			Trap<SetBog>("Bog", "Untagged", 8, 0);
			SetCanon canon = Trap<SetCanon>("Canon", "Canon", 10, 0).GetComponent<SetCanon>();
			canon.position = new[] { 10, 0 };
			canon.destination = new[] { 13, 2 };
			StageScene.Child(canon.gameObject, "CanonSprite").AddComponent<Animator>();
		});
		Walk();
		Walk(60);
		// Walking onto the pit at x 2 costs a life and ends at x 3.
		Assert.Equal(new[] { 3, 0 }, Cell(c));
		Assert.Equal(2, c.life);
		Assert.True(GameObject.Find("Life3").GetComponent<Animator>().GetBool("vanish"));

		Walk();
		Assert.True(c.isGobrin);
		Assert.True(goblin.GetComponent<Animator>().GetBool("Found"));
		// Switching the goblin's clip to RF makes it act on the princess it found; she ends at x 5
		// with one life less.
		goblin.GetComponent<Animator>().hostClip = "RF";
		World.Steps(40);
		Assert.Equal(new[] { 5, 0 }, Cell(c));
		Assert.Equal(1, c.life);

		c.life = 3;
		Assert.Equal(3, sprite.GetComponent<SpriteControl>().section);
		// The statue at x 6 sends her back to its trapDestination at x 5 for a life.
		Walk(40);
		Assert.Equal(new[] { 5, 0 }, Cell(c));
		Assert.Equal(2, c.life);
		// The same statue again: thrown back to its cell once more, its cell untouched.
		Walk(40);
		Assert.Equal(new[] { 5, 0 }, Cell(c));
		Assert.Equal(1, c.life);
		Assert.Equal(new[] { 5, 0 }, flame.trapDestination);
		c.life = 2;

		// From x 7, one tap reaches the bog at x 8.
		c.position[0] = 7; c.destination[0] = 7;
		Walk();
		Assert.True(c.isBog);
		Assert.True(GameObject.Find("TapMe").GetComponent<Animator>().GetBool("isActive"));
		for (int i = 0; i < 10; i++)
		{
			// Ten taps are given, each followed by two frames, before she moves on to x 9.
			Host.Touch(TouchPhase.Began, 100, 100);
			Host.Step();
			Host.Step();
		}
		World.Steps(30);
		Assert.Equal(new[] { 9, 0 }, Cell(c));
		Assert.Equal(1, c.life);

		Walk();
		Assert.True(c.isCanon);
		// A touch while isCanon fires her to the cannon's destination at (13, 2).
		Host.Touch(TouchPhase.Began, 100, 100);
		World.Steps(40);
		Assert.Equal(new[] { 13, 2 }, Cell(c));
	}

	// Job 11: the medal counts, the time item gives 3 s back, the sleep item adds a life; each once.
	[Fact]
	public void ItemsTakeEffectOnce()
	{
		World.Reset();
		CharaControl c = StageScene.Play(1, () =>
		{
			// Kinds 0, 1 and 2 sit on cells 1, 2 and 3, so each 30-frame walk picks up one.
			for (int kind = 0; kind < 3; kind++) Trap<ItemControl>("Item" + kind, "Untagged", kind + 1, 0).GetComponent<ItemControl>().kind = kind;
		});
		TimeCount timer = GameObject.Find("Timer").GetComponent<TimeCount>();
		c.life = 2;
		Walk(30);
		Assert.Equal(1, c.getItem);
		timer.floatTime = 10;
		Walk(30);
		// From 10 s, 3 s back plus the walking time lands between 7 and 8.
		Assert.InRange(timer.floatTime, 7f, 8f);
		Walk(30);
		Assert.Equal(3, c.life);
		// Ninety more frames change neither the medal count nor life, so no item applies twice.
		World.Steps(90);
		Assert.Equal(1, c.getItem);
		Assert.Equal(3, c.life);
		Assert.False(GameObject.Find("Item2"));
	}

	// Job 12: past 30 s the time-up cut-in then GameOverGUI; at life 0 the cut-in then GameOverGUI.
	[Fact]
	public void TimeOverAndLostLivesEndInGameOver()
	{
		World.Reset();
		StageScene.Play(1);
		TimeCount timer = GameObject.Find("Timer").GetComponent<TimeCount>();
		// From 24.9 s, 21 frames is enough for the warning to show.
		timer.floatTime = 24.9f;
		World.Steps(21);
		Assert.True(GameObject.Find("Warning").renderer.material.color.a > 0);
		World.Steps(300);
		Assert.Equal(5, GameObject.Find("Alert").GetComponent<AudioSource>().plays);
		Assert.True(GameObject.Find("TimeUpCutin"));
		World.Steps(120);
		Assert.True(GameObject.Find("GameOverGUI"));
		Assert.False(GameObject.Find("GUI"));

		World.Reset();
		CharaControl c = StageScene.Play(1);
		c.life = 0;
		World.Steps(2);
		Assert.True(GameObject.Find("Cutin"));
		Assert.False(GameObject.Find("GameOverGUI"));
		World.Steps(120);
		Assert.True(GameObject.Find("GameOverGUI"));
	}

	// Job 13: the pause button stops time and fills PauseGUI, leaving no database open; ResumeMove restarts it.
	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		World.Reset();
		CharaControl c = StageScene.Play(2);
		TimeCount timer = GameObject.Find("Timer").GetComponent<TimeCount>();
		World.TapOn(GameObject.Find("Button"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(c.isPause);
		Assert.Equal(2, StageScene.Digit("PauseGUI", "TargetTime", "t1"));
		Assert.Equal(3, StageScene.Digit("PauseGUI", "TargetTime", "t2"));
		Assert.Equal(5, StageScene.Digit("PauseGUI", "TargetTime", "t3"));
		Assert.Equal("mission1", GameObject.Find("missionPict").renderer.material.name);
		// Pausing leaves no database handle open.
		Assert.Equal(0, World.DatabaseHandles());
		float paused = timer.floatTime;
		World.Steps(60);
		Assert.Equal(paused, timer.floatTime);

		World.TapOn(GameObject.Find("Resume"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("PauseGUI"));
		World.Steps(30);
		Assert.False(c.isPause);
		Assert.True(timer.floatTime > paused);
	}

	static CharaControl Clear(int aStage, int aMedals, bool aDamage, float aTime)
	{
		CharaControl c = StageScene.Play(aStage);
		c.getItem = aMedals;
		c.isDamage = aDamage;
		GameObject.Find("Timer").GetComponent<TimeCount>().floatTime = aTime;
		// Clear starts the princess at (13, 10) with the medal, damage and time values given, then
		// lets 250 frames run the clear.
		c.position[0] = c.destination[0] = 13;
		c.position[1] = c.destination[1] = 10;
		Walk(250);
		return c;
	}

	static int[] Arcs(int aStage)
	{
		string sql = "select * from archievement where stageid = " + aStage;
		return new[] { World.Int(sql, "arc1"), World.Int(sql, "arc2"), World.Int(sql, "arc3") };
	}

	// moveDecide refuses a cell off the map; the princess stays.
	[Fact]
	public void MoveOffTheMapIsRefused()
	{
		World.Reset();
		CharaControl c = StageScene.Play(1);
		c.position[0] = c.destination[0] = 12;
		Swipe();
		World.Steps(30);
		// Jumping two cells from x 12 would reach x 14, past the last index 13, so she stays and
		// isMove is false.
		Assert.Equal(new[] { 12, 0 }, Cell(c));
		Assert.False(c.isMove);
	}

	// arc2 by medals (or no damage), arc3 under the target time, held stars kept, the stamp, the best time and treasure.
	[Fact]
	public void ClearRulesSetStarsStampRecordAndTreasure()
	{
		World.Reset();
		CharaControl c = Clear(2, 1, true, 24f);
		// Stage 2 with one medal, damage and 24 s gives arc1 and arc2 but not arc3, no stamp and
		// no treasure.
		Assert.Equal(new[] { 1, 1, 0 }, Arcs(2));
		Assert.Equal(0, c.stampState);
		Assert.False(GameObject.Find("TreasureGUI"));

		c = Clear(3, 1, false, 10f);
		// Stage 3 with no medal, no damage and 10 s gives arc1 and arc3 only.
		Assert.Equal(new[] { 1, 0, 1 }, Arcs(3));

		World.Sql("update archievement set arc1 = 1, arc2 = 1, arc3 = 1 where stageid = 1");
		World.Sql("insert into ranking values (1, 29.5)");
		c = Clear(1, 0, true, 20f);
		// Stage 1's stars were already all set, so a clear with damage and no medal keeps them. 20
		// s beats the stored 29.5, which shows NewRecord.
		Assert.Equal(new[] { 1, 1, 1 }, Arcs(1));
		Assert.Equal(1, c.stampState);
		Assert.True(GameObject.Find("NewRecord"));

		World.Reset();
		World.Sql("update archievement set arc1 = 1, arc2 = 1 where stageid = 2");
		c = Clear(1, 0, false, 20f);
		Assert.Equal(2, c.stampState);
		Assert.True(GameObject.Find("TreasureGUI"));
		// After the fresh reset, stage 2 holds arc1 and arc2. Clearing stage 1 cleanly gives stamp
		// 2 and the treasure panel, which shows 0 and 4 and treasure0.
		Assert.Equal(0, StageScene.Digit("TreasureGUI", "tr1"));
		Assert.Equal(4, StageScene.Digit("TreasureGUI", "tr2"));
		Assert.Equal("treasure0", GameObject.Find("TreasureGet").renderer.material.name);
	}
}
