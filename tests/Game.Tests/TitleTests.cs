/*
 * Builds title, how-to and dispatch scenes by hand, on top of the framework objects where needed,
 * and drives them with taps and Escape presses. The tests then check which panels exist, which
 * button colliders are enabled, which URLs the host opened, which achievements were unlocked and
 * which level was loaded. The helpers Title, Dispatch and SceneMove create their objects inside
 * Host.Build, and the inputs go through World's helpers, which step the frames themselves. Every
 * test starts with World.Reset.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>What the Title scene holds: its buttons, panels and IDVersion, with the framework.</summary>
	static void Title(string aUserId)
	{
		// Reset(false) gives an empty persistent folder with no copied database; the objects below
		// exist before Host.Step runs the first frame.
		World.Reset(false);
		Host.Build(() =>
		{
			GameObject framework = Scenes.Framework("http://127.0.0.1:1/");
			// The id is written before the first frame, and the test checks it in the IDVersion
			// text.
			framework.transform.FindChild("UserIdManager").GetComponent<UserIdManager>()._StrUserId = aUserId;
			GameObject cam = World.Camera();
			cam.AddComponent<TitleButtonControl>();
			cam.AddComponent<TitleBackControl>();
			new GameObject("IDVersion").AddComponent<GUIText>().gameObject.AddComponent<ShowIDVersion>();
			string[] names = { "Start", "twit", "opt", "rank", "garvevik", "dortedor", "license", "howto", "quit" };
			// i % 3 picks the column x = -2, 0 or 2 and i / 3 the row y = 4, 2 or 0, so "rank"
			// (index 3) sits at (-2, 2) and "quit" (index 8) at (2, 0). The unit colliders are 2
			// apart and never overlap.
			for (int i = 0; i < names.Length; i++) World.Button(names[i], -2 + (i % 3) * 2, 4 - (i / 3) * 2);
			GameObject.Find("twit").AddComponent<TwitButton>();
			GameObject.Find("opt").AddComponent<Option>();
			GameObject.Find("garvevik").AddComponent<OutsideURL>().URL = "https://garvevik.example/";
			GameObject.Find("dortedor").AddComponent<OutsideURL>().URL = "https://dortedor.example/";
			GameObject.Find("license").AddComponent<CallLicense>();
			GameObject.Find("howto").AddComponent<CallTutorial>();
			GameObject.Find("quit").AddComponent<EndApplication>();
			// The Option and Inquiry groups sit lower, at y = -3 and -4.5, below the grid's lowest
			// row at y = 0, so a tap on one of their buttons cannot hit a title button.
			GameObject option = new GameObject("Option");
			World.Button("otoi", -2, -3, option).AddComponent<Inquiry>();
			World.Button("kiyaku", 0, -3, option).AddComponent<OutsideURL>();
			World.Button("backoption", 2, -3, option).AddComponent<KillSelf>().killParent = true;
			World.Button("howto", 2, -1, option);
			GameObject inquiry = new GameObject("Inquiry");
			World.Button("mail", -2, -4.5f, inquiry).AddComponent<InquiryButton>();
			World.Button("close", 2, -4.5f, inquiry).AddComponent<KillSelf>().killParent = true;
			World.Button("LicenseTable", 3.5f, -4.5f);
			new GameObject("ending");
			StageScene.Child(null, "Tutorial");
			World.Button("Right", -3.5f, -4.5f);
			new GameObject("Left");
		});
		Host.Step();
	}

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so this is only called on
	/// buttons the test expects to be present.
	/// </summary>
	static bool Enabled(string aName) { return GameObject.Find(aName).collider.enabled; }

	// Job 4: the ID and version, the panels opening on their buttons, the locks under them, the back key.
	[Fact]
	public void TitleShowsTheIdAndOpensPanels()
	{
		Title("12345");
		// The id "12345" is padded to nine digits and grouped in threes as "000 012 345".
		Assert.Equal("ID: 000 012 345\nVersion: 1.0.1", GameObject.Find("IDVersion").GetComponent<GUIText>().text);
		// A tap at (10, 10) hits no button and must not open the Option panel.
		World.Tap(10, 10);
		Assert.False(GameObject.Find("Option"));
		World.TapOn(GameObject.Find("opt"));
		Assert.True(GameObject.Find("Option"));
		// The lock under an open panel is checked only after one more frame: Start's collider is
		// off, Option's own buttons stay on.
		Host.Step();
		Assert.False(Enabled("Start"));
		Assert.True(Enabled("otoi"));
		World.TapOn(GameObject.Find("otoi"));
		Host.Step();
		Assert.True(GameObject.Find("Inquiry"));
		Assert.False(Enabled("kiyaku"));
		World.TapOn(GameObject.Find("close"));
		Host.Step();
		Assert.False(GameObject.Find("Inquiry"));
		Assert.True(Enabled("kiyaku"));

		// Each Escape gets two frames. The first closes Option and unlocks Start, the second
		// brings up "ending" and locks Start, and the third takes "ending" away again.
		Host.Key(KeyCode.Escape);
		World.Steps(2);
		Assert.False(GameObject.Find("Option"));
		Assert.True(Enabled("Start"));
		Host.Key(KeyCode.Escape);
		World.Steps(2);
		Assert.True(GameObject.Find("ending"));
		Assert.False(Enabled("Start"));
		Host.Key(KeyCode.Escape);
		World.Steps(2);
		Assert.False(GameObject.Find("ending"));

		// Opening the license shows LicenseTable and removes the IDVersion text.
		World.TapOn(GameObject.Find("license"));
		Host.Step();
		Assert.True(GameObject.Find("LicenseTable"));
		Assert.False(GameObject.Find("IDVersion"));
		World.TapOn(GameObject.Find("howto"));
		Assert.True(GameObject.Find("Tutorial"));
		Assert.True(GameObject.Find("Right"));
		Assert.False(GameObject.Find("Left"));

		// With an empty user id the ID part is blank, but its newline before the version stays.
		Title(string.Empty);
		Assert.Equal("\nVersion: 1.0.1", GameObject.Find("IDVersion").GetComponent<GUIText>().text);
	}

	// Job 5: the terms URL, achievements on the company links, inquiry, the tweet, quitting, the version.
	[Fact]
	public void TitleLinksOpenTheirPages()
	{
		Title("1");
		// While signed in, the achievement unlocks are recorded in GoogleGamesBinding.calls.
		GoogleGamesBinding.signedIn = true;
		World.TapOn(GameObject.Find("dortedor"));
		// openedUrls keeps every URL the host was asked to open, so Last() is the newest.
		Assert.Equal("https://dortedor.example/", Host.openedUrls.Last());
		Assert.Contains("unlock ACH3", GoogleGamesBinding.calls);
		World.TapOn(GameObject.Find("opt"));
		World.TapOn(GameObject.Find("kiyaku"));
		// kiyaku was given no URL in Title, yet it opens a path under the server address passed to
		// Scenes.Framework.
		Assert.Equal("http://127.0.0.1:1/princess/kiyaku", Host.openedUrls.Last());
		World.TapOn(GameObject.Find("otoi"));
		World.TapOn(GameObject.Find("mail"));
		Assert.Equal("https://draberel.example/inquiry/", Host.openedUrls.Last());
		// Once OtoiawaseManager is gone, mail opens nothing: the count stays at the three URLs for
		// dortedor, kiyaku and the inquiry page.
		Object.Destroy(GameObject.Find("OtoiawaseManager"));
		Host.Step();
		World.TapOn(GameObject.Find("mail"));
		Assert.Equal(3, Host.openedUrls.Count);
		World.TapOn(GameObject.Find("close"));
		World.TapOn(GameObject.Find("backoption"));

		World.TapOn(GameObject.Find("twit"));
		Assert.StartsWith("https://twitter.com/intent/tweet?text=", Host.openedUrls.Last());
		Assert.Contains(WWW.EscapeURL("https://draberel.example/product/princess/"), Host.openedUrls.Last());
		Assert.Contains("unlock ACH5", GoogleGamesBinding.calls);
		World.TapOn(GameObject.Find("quit"));
		Assert.Equal(1, Host.quits);

		// With a debug build the suffix is "_d", and with staging also set it is "_s". Clearing
		// isDebugBuild drops the suffix although _Staging is still true.
		AppVerManager ver = SingletonBase<AppVerManager>.instance;
		Assert.Equal("1.0.1_d", ver.strVer);
		ver._Staging = true;
		Assert.Equal("1.0.1_s", ver.strVer);
		Host.isDebugBuild = false;
		Assert.Equal("1.0.1", ver.strVer);
	}

	// Job 6: the how-to pager and the arrows that hand over to each other.
	[Fact]
	public void HowToPagesAndLoadsTitleAfterTheLast()
	{
		// Three page materials. The test steps 0 → 1 → 0 → 1 → 2 and then taps next on the last
		// page.
		World.Reset(false);
		Material[] pages = World.Materials("page", 3);
		Host.Build(() =>
		{
			World.Camera().AddComponent<TutorialControl>().mat = pages;
			StageScene.Child(null, "Picture");
			World.Button("next_small", 2, -4);
			World.Button("back_small", -2, -4);
		});
		GameObject next = GameObject.Find("next_small"), back = GameObject.Find("back_small");
		Host.Step();
		// On the first page the back arrow is inactive, and it returns whenever the page index is
		// above 0.
		Assert.False(back.activeSelf);
		World.TapOn(next);
		Assert.Same(pages[1], GameObject.Find("Picture").renderer.material);
		Assert.True(back.activeSelf);
		World.TapOn(back);
		Assert.Same(pages[0], GameObject.Find("Picture").renderer.material);
		Assert.False(back.activeSelf);
		World.TapOn(next);
		World.TapOn(next);
		Assert.Same(pages[2], GameObject.Find("Picture").renderer.material);
		// Next on the last page (index 2) loads Title instead of showing another page.
		World.TapOn(next);
		Assert.Equal("Title", Application.loadedLevelName);

		// Second scene: tapping PauseTutorial's Right button puts its pict on the Tutorial
		// renderer and hands over to the inactive Left.
		World.Reset(false);
		Material second = new Material("second");
		Host.Build(() =>
		{
			World.Camera();
			StageScene.Child(null, "Tutorial");
			GameObject left = World.Button("Left", -2, 0);
			PauseTutorial right = World.Button("Right", 2, 0).AddComponent<PauseTutorial>();
			right.other = left;
			right.pict = second;
			// Left starts inactive, so Find only sees it once the tap has activated it, and Find
			// no longer sees Right after it is hidden.
			left.SetActive(false);
		});
		Host.Step();
		World.TapOn(GameObject.Find("Right"));
		Assert.Same(second, GameObject.Find("Tutorial").renderer.material);
		Assert.True(GameObject.Find("Left"));
		Assert.False(GameObject.Find("Right"));
	}

	/// <summary>A scene with GetSelected and a Princess (disabled) whose cleared value GUISceneMove reads.</summary>
	static CharaControl Dispatch()
	{
		CharaControl princess = null;
		Host.Build(() =>
		{
			// The counter starts at 2, and the dispatch test expects 1 after the star panel is
			// closed.
			World.Camera().AddComponent<LayerCounter>().layer = 2;
			new GameObject("Dispatch").AddComponent<GetSelected>();
			princess = new GameObject("Princess").AddComponent<CharaControl>();
			// Disabled, the princess gets no Update calls, so its cleared field only changes when
			// a test sets it.
			princess.enabled = false;
		});
		return princess;
	}

	static GUISceneMove SceneMove(string aNext)
	{
		// extendScene is always "Extend", so a result of "Extend" shows that the extend branch was
		// taken rather than nextScene.
		GUISceneMove move = World.Button("move", 0, 0).AddComponent<GUISceneMove>();
		move.nextScene = aNext;
		move.extendScene = "Extend";
		return move;
	}

	// Job 7: a released tap goes to the hit object's GUISceneMove, GUICallObject, InactiveSelf and DeleteSelf.
	[Fact]
	public void TapsAreDispatchedToTheHitObject()
	{
		World.Reset();
		// Marks the first achievement of stage 1, so CreateStar with index 1 shows one StarOn
		// among its six stars.
		World.Sql("update archievement set arc1 = 1 where stageid = 1");
		Dispatch();
		Host.Build(() =>
		{
			SceneMove("StageSelect");
			World.Button("call", 2, 0).AddComponent<GUICallObject>().callObject = "Panel";
			GameObject panel = new GameObject("Panel");
			CreateStar create = panel.AddComponent<CreateStar>();
			create.index = 1;
			create.trueStar = Host.Prefab("StarOn");
			create.falseStar = Host.Prefab("StarOff");
			// Both prefabs carry the Star tag, so FindGameObjectsWithTag counts clones of either
			// kind.
			create.trueStar.tag = create.falseStar.tag = "Star";
			World.Button("closePanel", 2, 2, panel).AddComponent<InactiveSelf>().deleteStar = true;
			World.Button("hide", -2, 0).AddComponent<DeleteSelf>();
		});
		Host.Step();
		Assert.False(GameObject.Find("Panel"));
		World.TapOn(GameObject.Find("call"));
		Assert.True(GameObject.Find("Panel"));
		GameObject[] stars = GameObject.FindGameObjectsWithTag("Star");
		Assert.Equal(6, stars.Length);
		Assert.Equal(1, stars.Count(s => s.name == "StarOn(Clone)"));
		World.TapOn(GameObject.Find("closePanel"));
		Assert.False(GameObject.Find("Panel"));
		// closePanel with deleteStar removes every star clone, and the layer counter drops from 2
		// to 1.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Star"));
		Assert.Equal(1, GameObject.Find("Main Camera").GetComponent<LayerCounter>().layer);
		World.TapOn(GameObject.Find("hide"));
		Assert.False(GameObject.Find("hide"));
		World.TapOn(GameObject.Find("move"));
		Assert.Equal("StageSelect", Application.loadedLevelName);

		// The same call and move buttons must also work when GetSelectedGUI and GetSelectedObject
		// do the dispatch instead of GetSelected.
		World.Reset(false);
		Host.Build(() =>
		{
			World.Camera();
			new GameObject("gui").AddComponent<GetSelectedGUI>();
			new GameObject("object").AddComponent<GetSelectedObject>();
			World.Button("call", 2, 0).AddComponent<GUICallObject>().callObject = "Panel";
			new GameObject("Panel");
			SceneMove("Ranking");
		});
		Host.Step();
		World.TapOn(GameObject.Find("call"));
		Assert.True(GameObject.Find("Panel"));
		World.TapOn(GameObject.Find("move"));
		Assert.Equal("Ranking", Application.loadedLevelName);
	}

	static string MoveOnce(GUISceneMove aMove)
	{
		// Move starts the scene change, and one Step lets the loaded level name update before it
		// is read.
		aMove.Move();
		Host.Step();
		return Application.loadedLevelName;
	}

	// GUISceneMove's story, extend and ending rules.
	[Fact]
	public void SceneMoveRulesForStoryExtendAndEnding()
	{
		World.Reset();
		CharaControl princess = Dispatch();
		GUISceneMove move = SceneMove("Next");
		// Both objects outlive the loads that MoveOnce triggers, so every call below reuses the
		// same princess and move.
		Object.DontDestroyOnLoad(princess);
		Object.DontDestroyOnLoad(move);
		Host.Step();
		// A story move checks stage 3: it goes to Extend until that stage's arc1 is set, then to
		// Next.
		move.story = true;
		move.checkStage = 3;
		Assert.Equal("Extend", MoveOnce(move));
		World.Sql("update archievement set arc1 = 1 where stageid = 3");
		Assert.Equal("Next", MoveOnce(move));

		// With story off, extend alone sends the move to Extend.
		move.story = false;
		move.extend = true;
		Assert.Equal("Extend", MoveOnce(move));
		// Ending move: cleared = 1 gives Next. With cleared = 0 it gives Ending, or TrueEnding
		// once stage 24 has all three achievements.
		princess.cleared = 1;
		move.extend = false;
		move.ending = true;
		Assert.Equal("Next", MoveOnce(move));
		princess.cleared = 0;
		Assert.Equal("Ending", MoveOnce(move));
		World.Sql("update archievement set arc1 = 1, arc2 = 1, arc3 = 1 where stageid = 24");
		Assert.Equal("TrueEnding", MoveOnce(move));
		princess.cleared = 1;
		Assert.Equal("Next", MoveOnce(move));
		// With cleared back at 1, this update on stageid 1933 turns the result from Next to
		// TrueEnding.
		World.Sql("update archievement set arc1 = 0 where stageid = 1933");
		Assert.Equal("TrueEnding", MoveOnce(move));
	}
}
