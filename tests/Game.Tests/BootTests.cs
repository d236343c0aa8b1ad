using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	static AccountServer Server(params string[] aIssued)
	{
		string store = Path.Combine(Host.persistentDataPath, "accounts.txt");
		File.WriteAllLines(store, aIssued);
		return new AccountServer(store);
	}

	// Job 1: framework, logo (a tap in its stay skips to fade-out), sign-in on garvevik_logo, splash, Title.
	[Fact]
	public void BootGoesFromLogoAndSplashToTitle()
	{
		World.Reset();
		AccountServer server = Server("1");
		World.Sql("update userdata set userid = 1");
		Scenes.Boot(server.url);
		World.Steps(2);
		Assert.Equal("garvevik_logo", Application.loadedLevelName);
		Logo logo = GameObject.Find("Logo").GetComponent<Logo>();
		World.Steps(35);
		Assert.Equal(Logo.eSeq.stay, logo.m_eSeq);

		World.Tap(1, 1);
		Assert.Equal(Logo.eSeq.fade_out, logo.m_eSeq);
		World.Steps(35);
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Contains("signin", GoogleGamesBinding.calls);
		World.Steps(200);
		Assert.Equal(new[] { "garvevik_logo", "Splash", "Title" }, Host.levels.ToArray());
		Assert.True(SingletonBase<GameServiceManager>.instance.is_signed_in);
		server.Stop();
	}

	// Job 2: the first launch copies the database, signs up and stores the new id.
	[Fact]
	public void FirstLaunchSignsUpAndStoresTheId()
	{
		World.Reset(false);
		AccountServer server = Server("1", "2");
		Scenes.Boot(server.url);
		Assert.True(World.StepUntil(() => UserIdManager.user_id != string.Empty));
		Assert.Equal("3", UserIdManager.user_id);
		Assert.Equal("3", World.Int("select userid from userdata", "userid").ToString());
		server.Stop();
	}

	// Job 3: a stored id is checked at start and on resume; one the server never issued stays unpublished.
	[Fact]
	public void StoredIdIsPublishedOnlyWhenTheServerKnowsIt()
	{
		World.Reset();
		AccountServer server = Server("5");
		World.Sql("update userdata set userid = 5");
		Scenes.Boot(server.url);
		Assert.True(World.StepUntil(() => UserIdManager.user_id == "5"));

		SingletonBase<UserIdManager>.instance._StrUserId = string.Empty;
		Host.Pause(true);
		Host.Pause(false);
		Assert.True(World.StepUntil(() => UserIdManager.user_id == "5"));

		SingletonBase<UserIdManager>.instance._StrUserId = string.Empty;
		World.Sql("update userdata set userid = 6");
		Host.Pause(false);
		World.StepUntil(() => false, 1.5f);
		Assert.Equal(string.Empty, UserIdManager.user_id);
		server.Stop();
	}
}
