using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	static GameServiceManager Services(bool aRetry = false)
	{
		GameServiceManager gsm = null;
		Host.Build(() =>
		{
			gsm = Scenes.Framework("http://127.0.0.1:1/").transform.FindChild("GameServiceManager").GetComponent<GameServiceManager>();
			gsm._Retry = gsm._RetryOnStart = aRetry;
			gsm._RetryInter = 0.5f;
		});
		Host.Step();
		return gsm;
	}

	static int Count(string aCall) { return GoogleGamesBinding.calls.Count(c => c == aCall); }

	// Job 18: signed out nothing is sent; after LogOn each call is queued with its id, sent, and dropped on its result.
	[Fact]
	public void GameServicesSendAfterLogOn()
	{
		World.Reset(false);
		GameServiceManager gsm = Services();
		gsm.Complete(AchievmentEnum.e_3_Dortedorprincess);
		Assert.Empty(GoogleGamesBinding.calls);
		bool done = false;
		gsm.LogOn(() => done = true);
		World.Steps(3);
		Assert.True(done);
		Assert.True(gsm.is_signed_in);

		gsm.Complete(AchievmentEnum.e_3_Dortedorprincess);
		gsm.Reveal(AchievmentEnum.e_4_Chogeprincess);
		gsm.Progress(AchievmentEnum.e_5_tweetprincess, 1, 100);
		gsm.SendScore(LeaderBoardEnum.e_2_Prison__, 1234);
		Assert.NotNull(gsm.FindSendGameServiceById("ACH3"));
		Assert.Equal(new[] { "signin", "unlock ACH3", "reveal ACH4", "increment ACH5", "score LB2:1234" }, GoogleGamesBinding.calls.ToArray());
		World.Steps(5);
		Assert.Null(gsm.FindSendGameServiceById("ACH3"));
		Assert.Null(gsm.FindSendGameServiceById("LB2"));

		gsm.ShowAchievements();
		gsm.ShowLeaderBoards();
		Assert.Contains("show achievements", GoogleGamesBinding.calls);
		Assert.Contains("show leaderboards", GoogleGamesBinding.calls);
		Host.Build(() =>
		{
			World.Camera();
			new GameObject("unlock").AddComponent<Unlock>().androidArchievementName = "e_6_burntprincess";
			World.Button("arc", 0, 0).AddComponent<ArcButton>();
		});
		Host.Step();
		Assert.Contains("unlock ACH6", GoogleGamesBinding.calls);
		GoogleGamesBinding.calls.Clear();
		World.TapOn(GameObject.Find("arc"));
		Assert.Equal(new[] { "show achievements" }, GoogleGamesBinding.calls.ToArray());
	}

	// A failed send waits _RetryInter and goes again, settled by its own answer; a failed progress is dropped.
	[Fact]
	public void FailedSendIsRetried()
	{
		World.Reset(false);
		GoogleGamesBinding.signedIn = true;
		GameServiceManager gsm = Services();
		GoogleGamesBinding.nextStatusCode = 1;
		gsm.Complete(AchievmentEnum.e_7_fallenprincess);
		World.Steps(3);
		Assert.Equal(1, Count("unlock ACH7"));
		Assert.Equal(AccessStat.retry_wait, gsm.FindSendGameServiceById("ACH7")._AccessStat);
		World.Steps(30);
		Assert.Equal(2, Count("unlock ACH7"));
		World.Steps(3);
		Assert.Null(gsm.FindSendGameServiceById("ACH7"));

		// Two scores to one board, the first failed: the second's answer settles the second, and the first goes again.
		GoogleGamesBinding.nextStatusCode = 1;
		gsm.SendScore(LeaderBoardEnum.e_2_Prison__, 100);
		World.Steps(3);
		gsm.SendScore(LeaderBoardEnum.e_2_Prison__, 200);
		World.Steps(40);
		Assert.Equal(2, Count("score LB2:100"));
		Assert.Equal(1, Count("score LB2:200"));
		Assert.Null(gsm.FindSendGameServiceById("LB2"));

		GoogleGamesBinding.nextStatusCode = 1;
		gsm.Progress(AchievmentEnum.e_8_mudprincess, 1, 100);
		World.Steps(40);
		Assert.Equal(1, Count("increment ACH8"));
		Assert.Null(gsm.FindSendGameServiceById("ACH8"));
	}

	// With _Retry, what is queued at quit is written encrypted to "rt"; with _RetryOnStart it is sent at the next start.
	[Fact]
	public void QueuedSendsSurviveARestart()
	{
		string folder = World.Reset(false);
		GoogleGamesBinding.signedIn = true;
		GameServiceManager gsm = Services(true);
		GoogleGamesBinding.nextStatusCode = 1;
		gsm.SendScore(LeaderBoardEnum.e_4_Armory__, 4321);
		World.Steps(3);
		GoogleGamesBinding.nextStatusCode = 1;
		gsm.Complete(AchievmentEnum.e_3_Dortedorprincess);
		World.Steps(3);
		Host.Quit();
		string saved = File.ReadAllText(Path.Combine(folder, "rt"));
		Assert.DoesNotContain("4321", saved);

		Host.Reset();
		Host.persistentDataPath = folder;
		GoogleGamesBinding.calls.Clear();
		Services(true);
		Assert.Equal(new[] { "score LB4:4321", "unlock ACH3" }, GoogleGamesBinding.calls.ToArray());
		// Each restored entry is queued once, so quitting again before any answer writes the same two lines.
		Host.Quit();
		Assert.Equal(saved, File.ReadAllText(Path.Combine(folder, "rt")));
	}

	// The debug buttons show only in a debug build with their flag set; a tap on LogOn signs in.
	[Fact]
	public void DebugButtonsOnlyInDebugBuilds()
	{
		World.Reset(false);
		GameServiceManager gsm = Services();
		gsm._LogOnDebugButton = true;
		Host.Step();
		Assert.Equal(new[] { "LogOn" }, Host.gui.ToArray());
		int row = DebugManager.gControlDic["LogOn"];
		Host.Touch(TouchPhase.Ended, 50, Screen.height - (10 + row * 45 + 10));
		World.Steps(3);
		Assert.Contains("signin", GoogleGamesBinding.calls);
		Assert.Contains("Achievment", Host.gui);
		gsm._LeaderBoardDebugButton = true;
		Host.Step();
		Assert.Contains("0", Host.gui);
		Assert.Contains("SendScore leaderboard 24", Host.gui);

		Host.isDebugBuild = false;
		Host.Step();
		Assert.Empty(Host.gui);
		Host.isDebugBuild = true;
		Host.Step();
		Assert.Empty(Host.gui);
	}
}
