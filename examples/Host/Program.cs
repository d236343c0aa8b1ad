// The start: the shortest program that does Unity's part for the boot. It starts the account-server
// stand-in, builds what the first scene holds and the one object each later level runs, and steps
// frames at 60 a second until Title shows the ID (or 30 s pass).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] aArgs)
	{
		Host.persistentDataPath = Path.GetFullPath(aArgs.Length > 0 ? aArgs[0] : "persistent");
		Host.streamingAssetsPath = Scenes.StreamingAssets();
		Directory.CreateDirectory(Host.persistentDataPath);
		AccountServer server = new AccountServer(Path.Combine(Host.persistentDataPath, "accounts.txt"));
		Scenes.Boot(server.url);
		GameObject.Find("DebugManager").GetComponent<DebugManager>()._Enable = false;
		GUIText idVersion = null;
		for (int frame = 0; frame < 60 * 30 && (idVersion == null || !idVersion.text.StartsWith("ID")); frame++)
		{
			Host.Step();
			System.Threading.Thread.Sleep(1000 / 60);
			GameObject title = GameObject.Find("IDVersion");
			idVersion = title == null ? null : title.GetComponent<GUIText>();
		}
		Console.WriteLine("user id: " + UserIdManager.user_id);
		Console.WriteLine(idVersion == null ? "Title not reached" : idVersion.text);
		server.Stop();
		return idVersion == null ? 1 : 0;
	}
}

/// <summary>What the boot's scenes hold, as the editor would have set them.</summary>
public static class Scenes
{
	public static string StreamingAssets()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "StreamingAssets/database.db"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		return Path.Combine(dir, "StreamingAssets");
	}

	/// <summary>The first scene: the framework, an object with SignIn, and the boot's levels.</summary>
	public static void Boot(string aServerUrl)
	{
		Host.Level("garvevik_logo", () =>
		{
			GameObject logo = new GameObject("Logo");
			logo.AddComponent<SpriteRenderer>();
			Logo script = logo.AddComponent<Logo>();
			script.m_fadeSpeed = 2f;
			script.m_waitMax = 0.5f;
			script.m_strNextScene = "Splash";
		});
		Host.Level("Splash", () => new GameObject("Splash").AddComponent<Renderer>().gameObject.AddComponent<SplashAlpha>());
		Host.Level("Title", () => new GameObject("IDVersion").AddComponent<GUIText>().gameObject.AddComponent<ShowIDVersion>());
		Host.Build(() =>
		{
			GameObject framework = Framework(aServerUrl);
			framework.GetComponent<GarvevikFramework>()._NextSceneName = "garvevik_logo";
			GameObject signIn = new GameObject("SignIn");
			signIn.AddComponent<DontDestroyOnLoad>();
			signIn.AddComponent<SignIn>();
			signIn.AddComponent<OnResumeAccessZalvara>();
		});
	}

	/// <summary>The GarvevikFramework object, kept across loads, with a child for each manager.</summary>
	public static GameObject Framework(string aServerUrl)
	{
		GameObject root = new GameObject("GarvevikFramework");
		root.AddComponent<DontDestroyOnLoad>();
		root.AddComponent<GarvevikFramework>();
		ServerUrlManager url = Manager<ServerUrlManager>(root);
		url._UrlDevelopment = aServerUrl;
		url._ProjectName = url._DevProjectName = "princess";
		Manager<UserIdManager>(root);
		Manager<GameServiceManager>(root);
		GameServiceIdManager ids = Manager<GameServiceIdManager>(root);
		for (int i = 0; i < (int)AchievmentEnum.e_max; i++) ids._AndroidAchievmentInfoList.Add(new GameServiceInfo("achievement " + i, "ACH" + i));
		for (int i = 0; i < (int)LeaderBoardEnum.e_max; i++) ids._AndroidLeaderBoardInfoList.Add(new GameServiceInfo("leaderboard " + i, "LB" + i));
		Manager<OmotenashiManager>(root);
		Manager<BannerManager>(root);
		Manager<EncryptManager>(root)._Password = "framework-salt";
		Manager<DebugManager>(root);
		Manager<InputManager>(root);
		Manager<TapManager>(root);
		Manager<ProductManager>(root)._StrProductName = "princess";
		Manager<AppVerManager>(root);
		Manager<OtoiawaseManager>(root)._StrOtoiawaseUrl = "https://draberel.example/inquiry/";
		return root;
	}

	static T Manager<T>(GameObject aRoot) where T : Component
	{
		GameObject child = new GameObject(typeof(T).Name);
		child.transform.parent = aRoot.transform;
		return child.AddComponent<T>();
	}
}
