/*
 * Tests the editor tools, the ad calls and the debug helpers. InProject sets up a scratch project
 * folder holding the manifest, ids.xml and plist the tools rewrite, runs one test inside it in
 * edit mode, then restores the working directory and play mode. The editor tests read those files
 * back after a step, the ad test reads the calls logged by OmotePlugin, and the debug test reads
 * the log lines, the count of drawn lines and the star totals in the database.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorAdsDebugTests
{
	/// <summary>A project folder with the files the editor tools rewrite; the current directory while aRun runs.</summary>
	static void InProject(string aManifest, System.Action<string> aRun)
	{
		// The project is placed under the directory that World.Reset returns.
		string project = Path.Combine(World.Reset(false), "project");
		Directory.CreateDirectory(Path.Combine(project, "Assets/GarvevikFramework/Scripts"));
		Directory.CreateDirectory(Path.Combine(project, "Assets/Plugins/Android/res/values"));
		Directory.CreateDirectory(Path.Combine(project, "Assets/Plugins/iOS"));
		// The Omotenashi manifest template is copied in from the folder above the streaming assets
		// path.
		File.Copy(Path.Combine(Host.streamingAssetsPath, "../Assets/GarvevikFramework/OmotenashiManifest.txt"), Path.Combine(project, "Assets/GarvevikFramework/OmotenashiManifest.txt"));
		File.WriteAllText(Path.Combine(project, "Assets/Plugins/Android/AndroidManifest.xml"), aManifest);
		// ids.xml and the plist start with the ids 0 and 15, so the asserts can tell that the
		// tools replaced them.
		File.WriteAllText(Path.Combine(project, "Assets/Plugins/Android/res/values/ids.xml"), "<resources>\n<string name=\"app_id_games\">0</string>\n</resources>");
		File.WriteAllText(Path.Combine(project, "Assets/Plugins/iOS/AppOmotenashi.plist"), "<dict>\n<key>APP_ID</key>\n<string>15</string>\n</dict>");
		string cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(project);
		// The working directory and isPlaying are changed here and put back in finally, so a
		// failing assert cannot leave later tests in the project folder or in edit mode.
		Host.isPlaying = false;
		try { aRun(project); }
		finally { Directory.SetCurrentDirectory(cwd); Host.isPlaying = true; }
	}

	static string Read(string aProject, string aPath) { return File.ReadAllText(Path.Combine(aProject, aPath)); }

	// Job 19: id texts become lists and enum sources; the app ids go into ids.xml, the manifest and the plist.
	[Fact]
	public void EditorToolingWritesIdsAndManifests()
	{
		InProject("<manifest>\n<application>\n<meta-data android:name=\"unityplayer.ForwardNativeEventsToDalvik\" android:value=\"false\" />\n</application>\n</manifest>", project =>
		{
			GameServiceIdManager ids = null;
			Host.Build(() =>
			{
				GameObject go = new GameObject("Tools");
				ids = go.AddComponent<GameServiceIdManager>();
				// The text alternates a name line and an id line, giving two entries; the second
				// is expected to carry id CgkI-2 and to become the enum entry e_1_Escaped_ just
				// before e_max.
				ids._AndroidAchievmentIdText = new TextAsset("A thief\nCgkI-1\nEscaped!\nCgkI-2");
				go.AddComponent<GameServiceManager>()._GooglePlayServiceAppId = "123456";
				go.AddComponent<OmotenashiManager>()._AppId = 7;
			});
			Host.Step();
			Assert.Equal("CgkI-2", ids._AndroidAchievmentInfoList[1]._Id);
			string source = Read(project, "Assets/GarvevikFramework/Scripts/AndroidAchievmentEnum.cs");
			// The generated file may begin with a byte order mark, which is trimmed before the
			// prefix check.
			Assert.StartsWith("#if UNITY_ANDROID\n", source.TrimStart('\uFEFF'));
			Assert.Contains("\te_1_Escaped_,\n\te_max,", source);
			Assert.EndsWith("#endif", source);
			Assert.Contains("<string name=\"app_id_games\">123456</string>", Read(project, "Assets/Plugins/Android/res/values/ids.xml"));
			string manifest = Read(project, "Assets/Plugins/Android/AndroidManifest.xml");
			Assert.Contains("android:name=\"OMOTENASHI_SDK_APP_ID\" android:value=\"7\"", manifest);
			// The options entry is expected inside the application element, and the Dalvik
			// forwarding flag is expected to turn from false to true.
			Assert.True(manifest.IndexOf("OMOTENASHI_SDK_APP_OPTIONS") < manifest.IndexOf("</application>"));
			Assert.Contains("ForwardNativeEventsToDalvik\" android:value=\"true\"", manifest);
			Assert.Contains("<string>7</string>", Read(project, "Assets/Plugins/iOS/AppOmotenashi.plist"));

			File.Delete(Path.Combine(project, "Assets/GarvevikFramework/Scripts/AndroidAchievmentEnum.cs"));
			Host.Step();
			// Deleting the generated enum and stepping again is expected not to recreate it while
			// nothing has changed.
			Assert.False(File.Exists(Path.Combine(project, "Assets/GarvevikFramework/Scripts/AndroidAchievmentEnum.cs")));
		});
	}

	// UpdateManifest replaces what stands between the markers, and leaves the rest of the file as it was.
	[Fact]
	public void ManifestMarkersAreReplaced()
	{
		// Everything from the APP_ID marker through the OPTIONS marker, including <old/>, is
		// expected to give way to the two meta-data lines.
		InProject("<manifest>\n<application>\n<!-- OMOTENASHI_SDK_APP_ID old -->\n<old/>\n<!-- OMOTENASHI_SDK_APP_OPTIONS -->\n</application>\n</manifest>", project =>
		{
			OmotenashiManager ads = null;
			Host.Build(() => { ads = new GameObject("Tools").AddComponent<OmotenashiManager>(); ads._AppId = 9; });
			// Force is set after building so that the first step rewrites the files.
			ads._ForceUpdateManifestAndPlist = true;
			Host.Step();
			string manifest = Read(project, "Assets/Plugins/Android/AndroidManifest.xml").TrimStart('\uFEFF');
			Assert.DoesNotContain("<old/>", manifest);
			Assert.StartsWith("<manifest>\n<application>\n\t\t<meta-data android:name=\"OMOTENASHI_SDK_APP_ID\" android:value=\"9\" />", manifest);
			Assert.EndsWith("OMOTENASHI_SDK_APP_OPTIONS\" android:value=\"\" />\n</application>\n</manifest>\n", manifest);
			// A new id rewrites in place: the manifest must hold exactly one APP_ID line, now with
			// the value 10.
			ads._AppId = 10;
			Host.Step();
			manifest = Read(project, "Assets/Plugins/Android/AndroidManifest.xml");
			Assert.Contains("android:value=\"10\"", manifest);
			Assert.Equal(1, manifest.Split('\n').Count(l => l.Contains("OMOTENASHI_SDK_APP_ID")));
		});
	}

	// Job 20: conversion and session once an id exists, a session on resume, one banner, one popup, ad 5 on stages.
	[Fact]
	public void AdsFollowTheUserAndTheScenes()
	{
		World.Reset(false);
		Host.Build(() => Scenes.Framework("http://127.0.0.1:1/"));
		World.Steps(2);
		Assert.Equal(new[] { "debug True" }, OmotePlugin.log.ToArray());
		SingletonBase<UserIdManager>.instance._StrUserId = "5";
		World.Steps(3);
		Host.Pause(false);
		// Setting a user id is expected to send one conversion and one session, and the resume
		// from Host.Pause(false) one more session.
		Assert.Equal(new[] { "debug True", "conversion 5", "session", "session" }, OmotePlugin.log.ToArray());

		OmotePlugin.log.Clear();
		OmotenashiManager ads = SingletonBase<OmotenashiManager>.instance;
		ads.ShowAd(1);
		ads.ShowAd(2);
		ads.ShowPopUp(2);
		ads.ShowPopUp(3);
		ads.HideAd();
		// Only the first banner and the first popup reach the plugin while one is already showing,
		// and HideAd removes both; the empty position leaves two spaces in the popup entries.
		Assert.Equal(new[] { "show BANNER BOTTOM 1", "show POPUP  2", "remove BANNER BOTTOM 1", "remove POPUP  2" }, OmotePlugin.log.ToArray());

		OmotePlugin.log.Clear();
		Host.Level("StageSelect", () => new GameObject("hide").AddComponent<OmotenashiHide>());
		Host.Level("Ranking", () => new GameObject("back").AddComponent<RankingBackControl>().gameObject.AddComponent<PopUpNotice>());
		foreach (string level in new[] { "Stage3", "StageSelect", "Tutorial1", "Ranking" })
		{
			Application.LoadLevel(level);
			World.Steps(2);
			if (level != "Ranking") ads.HideAd();
		}
		// Stage3 and Tutorial1 each show banner 5, which the loop's HideAd removes; StageSelect,
		// with OmotenashiHide, logs nothing; Ranking, where HideAd is not called, shows banner 3
		// and popup 2.
		Assert.Equal(new[] { "show BANNER BOTTOM 5", "remove BANNER BOTTOM 5", "show BANNER BOTTOM 5", "remove BANNER BOTTOM 5", "show BANNER BOTTOM 3", "show POPUP  2" }, OmotePlugin.log.ToArray());
	}

	// Job 22: Log prints the frame, the callers and the values (silent when disabled); lines; the debug scripts.
	[Fact]
	public void DebugToolsLogDrawAndResetProgress()
	{
		World.Reset();
		Host.Build(() =>
		{
			Scenes.Framework("http://127.0.0.1:1/");
			World.Camera();
			World.Button("set", -2, 0).AddComponent<DebugScript>();
			World.Button("reset", 2, 0).AddComponent<DebugScript2>();
		});
		World.Steps(3);
		DebugManager.Log("a", 1, null);
		string line = DebugManager.gStrDebList.Last();
		// After three steps the line is expected to carry the frame count padded to a fixed width,
		// the calling test method, and the values joined by "  :  " with null written out as text.
		Assert.Contains("deb:     3", line);
		Assert.Contains("EditorAdsDebugTests.DebugToolsLogDrawAndResetProgress()", line);
		Assert.EndsWith("a  :  1  :  null", line);
		SingletonBase<DebugManager>.instance._Enable = false;
		DebugManager.Log("silent");
		// With _Enable off, Log adds no new line.
		Assert.Equal(line, DebugManager.gStrDebList.Last());
		DebugManager.DrawCross(Vector3.zero, 1, Color.green);
		DebugManager.DrawWireCube(Vector3.zero, new Vector3(1, 1, 1), Color.green);
		// The cross and the wire cube are expected to draw 14 lines between them.
		Assert.Equal(14, Host.lines);

		World.Sql("update collection set read = 1");
		World.TapOn(GameObject.Find("set"));
		// DebugScript is expected to fill the stars to 72 and also clear the read flags set just
		// before, since Stars asserts read = 0.
		Assert.Equal(72, Stars());
		World.TapOn(GameObject.Find("reset"));
		Assert.Equal(0, Stars());
	}

	/// <summary>
	/// Pairs every archievement row with the collection row of item 1 and sums the three star
	/// columns over them, asserting on each row that item 1 is unread; with no row for item 1 the
	/// loop never runs and the sum is 0.
	/// </summary>
	static int Stars()
	{
		SQLiteDB db = new SQLiteDB();
		db.Open(World.Database);
		SQLiteQuery q = new SQLiteQuery(db, "select arc1 + arc2 + arc3 as s, read from archievement, collection where itemid = 1");
		int stars = 0;
		while (q.Step())
		{
			stars += q.GetInteger("s");
			Assert.Equal(0, q.GetInteger("read"));
		}
		q.Release();
		db.Close();
		return stars;
	}
}
