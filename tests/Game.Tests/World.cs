using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Test helper: a fresh engine and device, and the host's touches.</summary>
public static class World
{
	/// <summary>Empties the scene; a new persistent folder holds a copy of the bundled database.</summary>
	public static string Reset(bool aCopyDatabase = true)
	{
		Host.Reset();
		Host.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Host.streamingAssetsPath = Scenes.StreamingAssets();
		Directory.CreateDirectory(Host.persistentDataPath);
		if (aCopyDatabase) File.Copy(Path.Combine(Host.streamingAssetsPath, "database.db"), Database);
		GoogleGamesBinding.signedIn = false;
		GoogleGamesBinding.calls.Clear();
		// A new run: no handler of an earlier run's game-service manager is left on the service's events.
		GoogleGamesManager.OnSignInSucceeded = GoogleGamesManager.OnSignInFailed = delegate {};
		GoogleGamesManager.OnScoreSubmitted = delegate {};
		GoogleGamesManager.OnAchievementUpdated = delegate {};
		OmotePlugin.log.Clear();
		return Host.persistentDataPath;
	}

	public static string Database { get { return Path.Combine(Host.persistentDataPath, "database.db"); } }

	/// <summary>Runs SQL on the device's database, as the game's own writes would leave it.</summary>
	public static void Sql(string aSql)
	{
		SQLiteDB db = new SQLiteDB();
		db.Open(Database);
		SQLiteQuery q = new SQLiteQuery(db, aSql);
		q.Step();
		q.Release();
		db.Close();
	}

	/// <summary>A column of the first row that aSql returns from the device's database.</summary>
	public static int Int(string aSql, string aColumn)
	{
		SQLiteDB db = new SQLiteDB();
		db.Open(Database);
		SQLiteQuery q = new SQLiteQuery(db, aSql);
		q.Step();
		int value = q.GetInteger(aColumn);
		q.Release();
		db.Close();
		return value;
	}

	/// <summary>How many descriptors this process holds open on the device's database.</summary>
	public static int DatabaseHandles()
	{
		int n = 0;
		byte[] buf = new byte[4096];
		foreach (string fd in Directory.GetFiles("/proc/self/fd"))
		{
			int len = readlink(fd, buf, buf.Length);
			if (len > 0 && Encoding.UTF8.GetString(buf, 0, len) == Database) n++;
		}
		return n;
	}

	[DllImport("libc")]
	static extern int readlink(string aPath, byte[] aBuf, int aSize);

	public static void Steps(int aFrames, float aDt = 1f / 60f)
	{
		for (int i = 0; i < aFrames; i++) Host.Step(aDt);
	}

	/// <summary>Steps frames in real time until aDone holds (for replies from the network).</summary>
	public static bool StepUntil(Func<bool> aDone, float aSeconds = 10f)
	{
		DateTime end = DateTime.Now.AddSeconds(aSeconds);
		while (!aDone() && DateTime.Now < end)
		{
			Host.Step();
			Thread.Sleep(5);
		}
		return aDone();
	}

	/// <summary>A touch that begins on one frame and ends on the next, at screen point (x, y).</summary>
	public static void Tap(float aX, float aY)
	{
		Host.Touch(TouchPhase.Began, aX, aY);
		Host.Step();
		Host.Touch(TouchPhase.Ended, aX, aY);
		Host.Step();
	}

	/// <summary>The screen point over a world point, for the main camera made by Camera().</summary>
	public static Vector2 Screen(GameObject aTarget)
	{
		Camera cam = UnityEngine.Camera.main;
		float k = UnityEngine.Screen.height / (2f * cam.orthographicSize);
		Vector3 p = aTarget.transform.position - cam.transform.position;
		return new Vector2(UnityEngine.Screen.width / 2f + p.x * k, UnityEngine.Screen.height / 2f + p.y * k);
	}

	public static void TapOn(GameObject aTarget)
	{
		Vector2 p = Screen(aTarget);
		Tap(p.x, p.y);
	}

	/// <summary>The scene's "Main Camera", tagged MainCamera, looking along +z from z = -10.</summary>
	public static GameObject Camera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>A tappable object: a unit box collider at (x, y).</summary>
	public static GameObject Button(string aName, float aX, float aY, GameObject aParent = null)
	{
		GameObject go = new GameObject(aName);
		if (aParent != null) go.transform.parent = aParent.transform;
		go.transform.position = new Vector3(aX, aY, 0);
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		return go;
	}

	public static Material[] Materials(string aName, int aCount)
	{
		Material[] mats = new Material[aCount];
		for (int i = 0; i < aCount; i++) mats[i] = new Material(aName + i);
		return mats;
	}
}
