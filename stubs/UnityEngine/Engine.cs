// Stand-in for the Unity engine (not the engine): its static services and the Host that drives it.
// The Host does Unity's part: it steps frames, sends touches, keys, quit and pause, loads levels by
// running the builder registered for each, and records what the game asked of the device.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		public static string persistentDataPath = ".", streamingAssetsPath = ".";
		public static bool isPlaying, isEditor, isDebugBuild;
		public static RuntimePlatform platform;
		public static int screenWidth, screenHeight;
		public static float dpi;
		public static List<string> openedUrls = new List<string>(), levels = new List<string>(), gui = new List<string>();
		public static int quits, lines;
		internal static string pendingLevel;
		internal static List<Touch> nextTouches = new List<Touch>();
		internal static List<KeyCode> nextKeys = new List<KeyCode>();
		static Dictionary<string, Action> gLevels = new Dictionary<string, Action>();

		static Host() { Reset(); }

		/// <summary>Empties the scene and sets every engine value back to its default.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToArray()) { go._destroyed = true; foreach (Component c in go._components) c._destroyed = true; }
			Scene.objects.Clear(); Scene.destroyQueue.Clear(); Scene.coroutines.Clear(); Scene.deferAwake = 0;
			isPlaying = true; isEditor = false; isDebugBuild = true; platform = RuntimePlatform.Android;
			screenWidth = 640; screenHeight = 1136; dpi = 0;
			openedUrls.Clear(); levels.Clear(); gui.Clear(); gLevels.Clear(); quits = 0; lines = 0;
			pendingLevel = null; nextTouches.Clear(); nextKeys.Clear(); Input.touches.Clear(); Input.keys.Clear(); Input.lastKeys.Clear();
			Application.loadedLevelName = string.Empty;
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Time.timeSinceLevelLoad = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
			GUI.color = Color.white;
		}

		/// <summary>Builds objects as a scene load does: Awake runs once all are made and set.</summary>
		public static void Build(Action build)
		{
			Scene.deferAwake++;
			try { build(); } finally { Scene.EndDefer(); }
		}

		/// <summary>Registers what a level holds; LoadLevel runs it.</summary>
		public static void Level(string name, Action build) { gLevels[name] = build; }

		/// <summary>An object outside the scene, as a prefab or a loaded resource is.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>The touches of the next frame only.</summary>
		public static void Touch(TouchPhase phase, float x, float y)
		{
			nextTouches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
		}

		/// <summary>A key held during the next frame only; held on the frame before too, it is not down again.</summary>
		public static void Key(KeyCode key) { nextKeys.Add(key); }

		public static void Quit() { Scene.SendAll("OnApplicationQuit"); }
		public static void Pause(bool paused) { Scene.SendAll("OnApplicationPause", paused); }

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			Input.touches = new List<Touch>(nextTouches);
			Input.lastKeys = Input.keys;
			Input.keys = new List<KeyCode>(nextKeys);
			nextTouches.Clear();
			nextKeys.Clear();

			for (List<MonoBehaviour> starting; (starting = Scene.Live().FindAll(b => !b._started)).Count > 0; )
				foreach (MonoBehaviour b in starting)
					if (b && !b._started) { b._started = true; Scene.Send(b, "Start"); }
			foreach (MonoBehaviour b in Scene.Live())
				if (b._started && b && b.enabled && b.gameObject.activeInHierarchy) Scene.Send(b, "Update");
			foreach (Coroutine co in Scene.coroutines.ToArray())
			{
				WWW www = co.wait as WWW;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) Scene.coroutines.Remove(co);
				else if ((www == null || www.isDone) && !co.Next()) Scene.coroutines.Remove(co);
			}
			Scene.SendAll("LateUpdate");
			gui.Clear();
			Scene.SendAll("OnGUI");

			foreach (Object o in Scene.destroyQueue.ToArray()) Scene.DestroyNow(o);
			Scene.destroyQueue.Clear();
			if (pendingLevel != null) LoadNow();
		}

		static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Scene.objects.ToArray())
				if (go.transform.parent == null && !go._keep) Scene.DestroyNow(go);
			Application.loadedLevelName = level;
			levels.Add(level);
			Console.WriteLine("level loaded: " + level);
			Time.timeSinceLevelLoad = 0;
			Action build;
			if (gLevels.TryGetValue(level, out build)) Build(build);
			Scene.SendAll("OnLevelWasLoaded", 0);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get { return Host.persistentDataPath; } }
		public static string streamingAssetsPath { get { return Host.streamingAssetsPath; } }
		public static bool isPlaying { get { return Host.isPlaying; } }
		public static bool isEditor { get { return Host.isEditor; } }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void OpenURL(string url) { Host.openedUrls.Add(url); Console.WriteLine("open url: " + url); }
		public static void Quit() { Host.quits++; Console.WriteLine("quit"); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static List<KeyCode> keys = new List<KeyCode>(), lastKeys = new List<KeyCode>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return touches.Count > 0 ? (Vector3)touches[0].position : Vector3.zero; } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static float dpi { get { return Host.dpi; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "stand-in"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return Host.isDebugBuild; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { Host.lines++; }
	}

	public static class Resources
	{
		/// <summary>Missing art: a blank placeholder object named after the path.</summary>
		public static Object Load(string path) { return Host.Prefab(path); }
	}

	public static class GUI
	{
		public static Color color = Color.white;

		/// <summary>True when the frame's first touch ends inside the rect (GUI space: y from the top).</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.gui.Add(text);
			if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Ended) return false;
			Vector2 p = Input.GetTouch(0).position;
			return position.Contains(new Vector2(p.x, Screen.height - p.y));
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }

		/// <summary>The nearest enabled collider on an active object whose box the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject go in Scene.objects)
			{
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled || !go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				Vector3 p = go.transform.position, s = go.transform.localScale;
				float near = 0, far = distance;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { p.x - Math.Abs(s.x) / 2, p.y - Math.Abs(s.y) / 2, p.z - Math.Abs(s.z) / 2 };
				float[] hi = { p.x + Math.Abs(s.x) / 2, p.y + Math.Abs(s.y) / 2, p.z + Math.Abs(s.z) / 2 };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	/// <summary>A real HTTP GET on a background thread; a coroutine that yields it waits until it is done.</summary>
	public class WWW
	{
		volatile bool _done;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return _done; } }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			new Thread(() =>
			{
				try { using (WebClient client = new WebClient { Proxy = null }) bytes = client.DownloadData(url); }
				catch (Exception e) { error = e.Message; }
				_done = true;
			}) { IsBackground = true }.Start();
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
