/*
 * Builds tutorial scenes from bare objects and drives them with touches, checking player
 * positions, marker and animator state, pit sections and the level each scene finally loads.
 * Tutorial<T> sets up the shared objects for both tutorial players, Began and Touch wrap a touch
 * and the frames that follow it, and each test starts from World.Reset(false), with no database
 * copied.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void Began()
	{
		// A Began touch followed by two frames, so one press is seen as one tap.
		Host.Touch(TouchPhase.Began, 100, 100);
		World.Steps(2);
	}

	/// <summary>A tutorial scene: the player with T and its aPanels panels, the prompts, the sounds and Ready/Go.</summary>
	static T Tutorial<T>(int aPanels) where T : MonoBehaviour
	{
		World.Reset(false);
		T tutorial = null;
		Host.Build(() =>
		{
			GameObject[] panels = Enumerable.Range(0, aPanels).Select(i => new GameObject("panel" + i)).ToArray();
			tutorial = new GameObject("Player").AddComponent<T>();
			// Reflection sets T's public field "obj" to the panels. A T without that field makes
			// GetField return null and SetValue throw.
			typeof(T).GetField("obj").SetValue(tutorial, panels);
			new GameObject("TapMe").AddComponent<Animator>();
			new GameObject("SwipeMe");
			new GameObject("SpritePrincess").AddComponent<Animator>();
			StageScene.Child(null, "Bar");
			foreach (string name in new[] { "TutorialSound", "Walk", "Jump", "Land", "Start" })
				new GameObject(name).AddComponent<AudioSource>().gameObject.AddComponent<Player>();
			// The Ready child of ReadyGo gets 3 ready and 2 go materials.
			TutorialStart start = StageScene.Child(new GameObject("ReadyGo"), "Ready").AddComponent<TutorialStart>();
			start.matReady = World.Materials("ready", 3);
			start.matGo = World.Materials("go", 2);
		});
		return tutorial;
	}

	// Job 14: Ready/Go, then taps step the panels, the tap step walks, the swipe step jumps, and the stage loads.
	[Fact]
	public void TutorialsStepThroughAndLoadTheirStage()
	{
		Tutorial1 first = Tutorial<Tutorial1>(10);
		Began();
		// ReadyGo is still shown 10 frames after the first touch and is gone 150 frames later.
		World.Steps(10);
		Assert.True(GameObject.Find("ReadyGo"));
		World.Steps(150);
		Assert.False(GameObject.Find("ReadyGo"));
		Began();
		Began();
		Began();
		World.Steps(20);
		// Three taps move the player to x = 1, and the two taps after that leave it there.
		Assert.Equal(1f, first.transform.position.x, 3);
		Began();
		Began();
		Assert.Equal(1f, first.transform.position.x, 3);
		// A touch moved 200 px up is a swipe, and the jump takes x from 1 to 4.
		Host.Touch(TouchPhase.Moved, 100, 300);
		World.Steps(40);
		Assert.Equal(4f, first.transform.position.x, 3);
		// Seven more taps run out the ten panels, and Stage1 is loaded.
		for (int i = 0; i < 7; i++) Began();
		Assert.Equal("Stage1", Application.loadedLevelName);

		// Tutorial2 has twelve panels and no touch before Ready/Go: 8 taps, a swipe, then 5 taps
		// load Stage2.
		Tutorial<Tutorial2>(12);
		World.Steps(160);
		for (int i = 0; i < 8; i++) Began();
		Host.Touch(TouchPhase.Moved, 100, 300);
		World.Steps(40);
		for (int i = 0; i < 5; i++) Began();
		Assert.Equal("Stage2", Application.loadedLevelName);
	}

	// Job 14: the tutorial goblin follows its route by the clip and shows its marker; the tutorial pit cycles.
	[Fact]
	public void TutorialGoblinAndPitCycle()
	{
		World.Reset(false);
		TutorialGobrin goblin = null;
		TutorialOpenFloor pit = null;
		Host.Build(() =>
		{
			goblin = new GameObject("Gobrin").AddComponent<Animator>().gameObject.AddComponent<TutorialGobrin>();
			goblin.route = new[] { 0, 2 };
			goblin.LF_R = new GameObject("LF_R"); goblin.RF_R = new GameObject("RF_R");
			goblin.RB_R = new GameObject("RB_R"); goblin.LB_R = new GameObject("LB_R");
			pit = StageScene.Child(null, "Pit").AddComponent<TutorialOpenFloor>();
			pit.key = new[] { 1f, 2f };
			pit.materials = World.Materials("floor", 2);
		});
		Animator animator = goblin.GetComponent<Animator>();
		// hostClip is the clip the test's Animator reports. In LF, with route {0, 2}, Next becomes
		// 2 and LF_R shows. In RB, Next goes back to 0 and the marker moves to RB_R.
		animator.hostClip = "LF";
		Host.Step();
		Assert.Equal(2, animator.GetInteger("Next"));
		Assert.True(goblin.LF_R.activeSelf);
		animator.hostClip = "RB";
		Host.Step();
		Assert.Equal(0, animator.GetInteger("Next"));
		Assert.False(goblin.LF_R.activeSelf);
		Assert.True(goblin.RB_R.activeSelf);
		// With keys {1, 2}, the pit is in section 1 at 1.5 s and back in section 0 one second
		// later, at 2.5 s.
		World.Steps(1, 1.5f);
		Assert.Equal(1, pit.section);
		World.Steps(1, 1f);
		Assert.Equal(0, pit.section);
	}

	// Job 17: each tap hides the page on layer 11, then 12; on 13 it loads Title. Other layers take no taps.
	[Fact]
	public void TrueEndingPagesByLayer()
	{
		World.Reset(false);
		Host.Build(() =>
		{
			World.Camera().AddComponent<TrueEndingStory>();
			// All three pages share (0, 0), created from 13 down to 11. The "other" button at (2,
			// 0) is not a page.
			for (int layer = 13; layer >= 11; layer--) World.Button("page" + layer, 0, 0).layer = layer;
			World.Button("other", 2, 0);
		});
		Host.Step();
		World.TapOn(GameObject.Find("other"));
		Assert.True(GameObject.Find("page11"));
		World.TapOn(GameObject.Find("page13"));
		Assert.False(GameObject.Find("page11"));
		Assert.True(GameObject.Find("page12"));
		World.TapOn(GameObject.Find("page13"));
		Assert.False(GameObject.Find("page12"));
		// No level has been loaded yet in this run, so the name is still empty after the second
		// page.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		World.TapOn(GameObject.Find("page13"));
		Assert.Equal("Title", Application.loadedLevelName);
	}

	/// <summary>
	/// Touch ends aDy px above where it began, with 0 for a tap and 200 for a swipe. The 30 frames
	/// (0.5 s) outlast walkTime 0.2 s and jumpTime 0.4 s.
	/// </summary>
	static void Touch(float aDy)
	{
		Host.Touch(TouchPhase.Began, 100, 100);
		Host.Step();
		Host.Touch(TouchPhase.Ended, 100, 100 + aDy);
		Host.Step();
		World.Steps(30);
	}

	// Job 25: a tap walks one step, a swipe jumps two along the routes; a jump across a turn is refused.
	[Fact]
	public void RouteWalkerWalksAndJumpsAlongItsRoutes()
	{
		World.Reset(false);
		CharaAction walker = null;
		Host.Build(() =>
		{
			walker = new GameObject("Pig").AddComponent<CharaAction>();
			walker.walkTime = 0.2f;
			walker.jumpTime = 0.4f;
			// Routes: beforeRoute has three steps, then routeA {1}, routeB {1, 0} and afterRoute
			// {0}.
			walker.beforeRoute = new[] { 0, 0, 0 };
			walker.routeA = new[] { 1 };
			walker.routeB = new[] { 1, 0 };
			walker.afterRoute = new[] { 0 };
		});
		Host.Step();
		Touch(0);
		Assert.Equal(-1f, walker.transform.position.z, 3);
		// The walker starts at z = -1 after one tap, and the swipe jumps two steps to z = -3.
		Touch(200);
		Assert.Equal(-3f, walker.transform.position.z, 3);
		// A second swipe from z = -3 is refused, so both x and z stay put.
		Touch(200);
		Assert.Equal(-3f, walker.transform.position.z, 3);
		Assert.Equal(0f, walker.transform.position.x, 3);
		// A tap walks one step along x to x = 1, facing y = 0.
		Touch(0);
		Assert.Equal(1f, walker.transform.position.x, 3);
		Assert.Equal(0f, walker.transform.eulerAngles.y);
		// Two taps bring it to z = -5, now facing 180. A further tap leaves z at -5.
		Touch(0);
		Touch(0);
		Assert.Equal(-5f, walker.transform.position.z, 3);
		Assert.Equal(180f, walker.transform.eulerAngles.y);
		Touch(0);
		Assert.Equal(-5f, walker.transform.position.z, 3);
	}
}
