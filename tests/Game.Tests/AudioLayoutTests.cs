/*
 * Drives game scripts through the Host and World test harness and checks them only by their
 * visible results. The first test builds a music object, calls Player directly, then loads two
 * registered levels twice each to see which music objects survive a repeated load. The second
 * builds a Title level and a Stage3 level, lets them step, and compares positions, camera sizes,
 * icon transforms and button feedback against fixed expected numbers, the Stage3 ones on a 768 by
 * 1024 screen.
 */
using UnityEngine;
using Xunit;

public class AudioLayoutTests
{
	// Job 23: Player drives its source; one menu BGM survives level loads.
	[Fact]
	public void PlayerAndMenuMusicAcrossLoads()
	{
		World.Reset(false);
		Host.Build(() => new GameObject("BGM").AddComponent<AudioSource>().gameObject.AddComponent<Player>());
		Host.Step();
		Player player = GameObject.Find("BGM").GetComponent<Player>();
		AudioSource source = player.GetComponent<AudioSource>();
		player.play();
		player.resume();
		// play and resume are both expected to start the source, so two plays are counted and the
		// source is left playing.
		Assert.Equal(2, source.plays);
		Assert.True(source.isPlaying);
		player.pause();
		Assert.False(source.isPlaying);

		Host.Level("Menu", () =>
		{
			GameObject bgm = new GameObject("MenuBGM");
			bgm.tag = "BGM";
			bgm.AddComponent<KeepMenuBGM>();
			ContinueBGM cont = new GameObject("StoryBGM").AddComponent<ContinueBGM>();
			cont.otherBgmName = "MenuBGM";
		});
		Host.Level("Story", () =>
		{
			ContinueBGM cont = new GameObject("StoryBGM").AddComponent<ContinueBGM>();
			cont.otherBgmName = "OtherBGM";
		});
		// Each level is loaded twice, so the asserts after the repeat show which objects a
		// repeated load keeps.
		Application.LoadLevel("Menu");
		World.Steps(2);
		GameObject menu = GameObject.Find("MenuBGM");
		// In Menu the StoryBGM names MenuBGM as its other music and is expected to be gone once
		// that object exists.
		Assert.False(GameObject.Find("StoryBGM"));
		Application.LoadLevel("Menu");
		World.Steps(2);
		Assert.Same(menu, GameObject.Find("MenuBGM"));
		Assert.Single(GameObject.FindGameObjectsWithTag("BGM"));
		Application.LoadLevel("Story");
		World.Steps(2);
		GameObject story = GameObject.Find("StoryBGM");
		Application.LoadLevel("Story");
		World.Steps(2);
		// In Story the other music name matches no object, so StoryBGM is expected to stay, and
		// the same instance survives the reload.
		Assert.Same(story, GameObject.Find("StoryBGM"));
	}

	/// <summary>
	/// Each coordinate is compared after xUnit rounds both values to two decimals, so an expected
	/// 2.817 accepts any position that rounds to 2.82.
	/// </summary>
	static void Near(float aX, float aY, float aZ, GameObject aObject)
	{
		Vector3 p = aObject.transform.position;
		Assert.Equal(aX, p.x, 2);
		Assert.Equal(aY, p.y, 2);
		Assert.Equal(aZ, p.z, 2);
	}

	// Job 24: the Fitting scripts, the camera size rules, the loading icon and the button press feedback.
	[Fact]
	public void LayoutFollowsTheScreen()
	{
		World.Reset(false);
		Host.Level("Title", () =>
		{
			World.Camera();
			new GameObject("bottom").AddComponent<BottomFitting>();
			new GameObject("top").AddComponent<TopFitting>();
			new GameObject("left").AddComponent<LeftFitting>();
			new GameObject("right").AddComponent<RightFitting>();
			new GameObject("rightTop").AddComponent<RightTopFitting>();
			new GameObject("leftBottom").AddComponent<LeftBottomFitting>();
			new GameObject("rightBottom").AddComponent<RightBottomFitting>();
			new GameObject("edge").AddComponent<Camera>().gameObject.AddComponent<CameraEdge>();
			new GameObject("loading").AddComponent<LodingRotate>();
			new GameObject("Tap").AddComponent<AudioSource>();
			World.Button("btn", 0, 0).AddComponent<IsButton>();
			World.Button("off", 2, 0).AddComponent<IsButton>().invalid = true;
			new GameObject("bump").AddComponent<ButtonBump>();
		});
		Application.LoadLevel("Title");
		World.Steps(2);
		Near(0, -5, -3, GameObject.Find("bottom"));
		Near(0, 5, -3, GameObject.Find("top"));
		Near(-2.817f, 0, 0, GameObject.Find("left"));
		Near(2.817f, 0, 0, GameObject.Find("right"));
		Near(2.817f, 5, 0, GameObject.Find("rightTop"));
		Near(-2.641f, -3.592f, 0, GameObject.Find("leftBottom"));
		Near(2.729f, -3.5f, 0, GameObject.Find("rightBottom"));
		Assert.Equal(5.917f, GameObject.Find("edge").GetComponent<Camera>().orthographicSize, 2);
		Assert.Equal(0.4f, GameObject.Find("loading").transform.localScale.x, 3);

		Vector2 btn = World.Screen(GameObject.Find("btn"));
		Host.Touch(TouchPhase.Began, btn.x, btn.y);
		Host.Step();
		// A touch that begins on the button is expected to shrink it to 0.9 and play the Tap
		// source once; the end of the touch restores scale 1.
		Assert.Equal(0.9f, GameObject.Find("btn").transform.localScale.x, 3);
		Assert.Equal(1, GameObject.Find("Tap").GetComponent<AudioSource>().plays);
		Host.Touch(TouchPhase.Ended, btn.x, btn.y);
		Host.Step();
		Assert.Equal(1f, GameObject.Find("btn").transform.localScale.x, 3);
		World.TapOn(GameObject.Find("off"));
		// The button marked invalid is expected to give no press feedback at all.
		Assert.Equal(1f, GameObject.Find("off").transform.localScale.x, 3);

		World.Reset(false);
		Host.screenWidth = 768;
		Host.screenHeight = 1024;
		Host.Level("Stage3", () =>
		{
			World.Camera().AddComponent<StageCamera>();
			new GameObject("loading").AddComponent<LodingRotate>();
		});
		Application.LoadLevel("Stage3");
		World.Steps(2);
		Assert.Equal(4.167f, UnityEngine.Camera.main.orthographicSize, 2);
		// The same loading icon is expected to be scaled to 0.4 in Title but turned to 225 degrees
		// about y in Stage3; this angle is compared exactly, without rounding.
		Assert.Equal(225f, GameObject.Find("loading").transform.eulerAngles.y);
	}
}
