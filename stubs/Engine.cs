// Stand-in for the Unity engine's player loop (Engine, the host's part), Time, Input, Screen, SystemInfo,
// Application, PlayerPrefs, SceneManager and Debug. No rendering and no physics simulation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int? pendingScene;
		internal static int frame;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		// Keeps the object and its children out of the scene: not found, not updated, kept across loads.
		public static void MakePrefab(GameObject go) { go.prefab = true; }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.inScene).ToArray(); }

		internal static void RequestLoad(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else pendingScene = index;
		}

		internal static void RequestLoad(int index) { pendingScene = index; }

		// Awake for every component of the tree that is in the scene and active; after the build when a scene builds.
		internal static void Awaken(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
				if (!b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake"); }
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		internal static void Call(MonoBehaviour target, string name, params object[] args)
		{
			string key = target.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m != null)
			{
				try { m.Invoke(target, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Dispatch(string name)
		{
			foreach (var b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, name);
		}

		static void RunStarts()
		{
			foreach (var b in Behaviours())
				if (b.awoken && !b.started && b.enabled && !b.destroyed) { b.started = true; Call(b, "Start"); }
		}

		static bool Alive(MonoBehaviour owner) { return !owner.destroyed && owner.gameObject.inScene && owner.gameObject.activeInHierarchy; }

		// One frame of 0.02 s game time: FixedUpdate (not while paused), Update, Invokes and coroutines, LateUpdate, scene load.
		public static void Frame()
		{
			frame++;
			// Every frame advances exactly 0.02 s times timeScale, and FixedUpdate runs once per
			// frame. Unity measures real frame time and may run FixedUpdate zero or several times
			// in one frame.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.now += Time.deltaTime;
			RunStarts();
			if (Time.timeScale > 0) Dispatch("FixedUpdate");
			RunStarts();
			Dispatch("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.now + 1e-6).OrderBy(i => i.due).ToArray())
			{
				invokes.Remove(i);
				if (Alive(i.owner)) Call(i.owner, i.method);
			}
			foreach (var co in coroutines.ToArray())
			{
				if (!Alive(co.owner)) coroutines.Remove(co);
				else if (frame >= co.resumeFrame && Time.now >= co.resumeAt - 1e-6 && !co.Step()) coroutines.Remove(co);
			}
			Dispatch("LateUpdate");
			Input.EndFrame();
			if (pendingScene.HasValue) Load(pendingScene.Value);
		}

		// Runs frames until that much game time has passed (or that many frames while paused).
		public static void Run(float seconds)
		{
			double end = Time.now + seconds;
			int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
			while (frames-- > 0 || (Time.timeScale > 0 && Time.now < end - 1e-6)) Frame();
		}

		static void Load(int index)
		{
			pendingScene = null;
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null && !go.prefab && !go.keep) Object.Destroy(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.levelStart = Time.now;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) Awaken(go);
		}

		internal static void Quit()
		{
			foreach (var b in Behaviours()) Call(b, "OnApplicationQuit");
		}

		// A fresh start for a test: no objects, scenes, time, input or prefs.
		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			scenes.Clear();
			pendingScene = null;
			building = false;
			frame = 0;
			Time.now = Time.levelStart = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.Reset();
			Screen.width = Screen.currentResolution.width = 1280;
			Screen.height = Screen.currentResolution.height = 720;
			Screen.fullScreen = true;
			SystemInfo.deviceType = DeviceType.Desktop;
			Application.Reset();
			PlayerPrefs.Reset();
			RenderSettings.skybox = null;
			UnityEngine.Advertisements.Advertisement.Reset();
			GameAnalyticsSDK.GameAnalytics.events.Clear();
		}
	}

	public static class Time
	{
		internal static double now, levelStart;
		public static float time { get { return (float)now; } }
		public static int frameCount { get { return Engine.frame; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This value is fixed at 0.02 and cannot be set, unlike Unity, where fixedDeltaTime can be
		/// assigned.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
	}

	// Input state that the host sets; Down and Up are true only in the frame of the change.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		static string Name(KeyCode key)
		{
			string n = key.ToString().ToLowerInvariant();
			return n.StartsWith("mouse") ? "mouse " + n.Substring(5) : n;
		}

		public static void SetKey(KeyCode key, bool pressed) { SetKey(Name(key), pressed); }
		public static void SetKey(string name, bool pressed)
		{
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(Name(key)); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); axes.Clear(); mousePosition = Vector3.zero; touches = new Touch[0]; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen = true;
		public static Resolution currentResolution = new Resolution { width = 1280, height = 720 };
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public static class Application
	{
		public static string persistentDataPath, dataPath, identifier = "com.example.wrestling", lastOpenedURL;
		public static bool isQuitting;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		static Application()
		{
			persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin", identifier);
			dataPath = Path.Combine(persistentDataPath, "Data");
			Directory.CreateDirectory(dataPath);
		}

		internal static void Reset()
		{
			persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
			dataPath = Path.Combine(persistentDataPath, "Data");
			Directory.CreateDirectory(dataPath);
			lastOpenedURL = null;
			isQuitting = false;
			loadedLevel = 0;
			loadedLevelName = null;
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); lastOpenedURL = url; }
		/// <summary>
		/// This stub only sets isQuitting and calls OnApplicationQuit, and the program keeps
		/// running. A Unity player would exit.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); isQuitting = true; Engine.Quit(); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }

		// No renderer: the screenshot is a blank PNG of the screen size.
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false).EncodeToPNG());
		}
	}

	// Typed values as Unity keeps them, saved to a file under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// A restart forgets what was held in memory; the file is read again.
		internal static void Reset() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			// Every set rewrites the whole file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		/// <summary>
		/// Break does nothing in this stub, whereas Unity pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadSceneAsync(string name) { Engine.RequestLoad(name); return new AsyncOperation(); }
		public static AsyncOperation LoadSceneAsync(int index) { Engine.RequestLoad(index); return new AsyncOperation(); }
	}
}
