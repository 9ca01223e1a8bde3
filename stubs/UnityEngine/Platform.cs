// Stand-in for the Unity engine (not rebuilt): time, input, screen, application, logging,
// PlayerPrefs kept in a file, Resources, Random, layers, attributes and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Read-only here and fixed at 0.02; in Unity fixedDeltaTime can be set, with 0.02 as its
		/// default.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		public static int frameCount { get; private set; }

		internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f; frameCount = 0; }
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			// Advances only by the step the host passes in, so it holds still within a frame,
			// unlike Unity's, which reads the real clock.
			realtimeSinceStartup += dt;
		}
	}

	public enum KeyCode { Space = 32, B = 98, S = 115 }

	public static partial class Input
	{
		internal static bool mouseHeld, mouseWasHeld;
		internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysWereHeld = new HashSet<KeyCode>();
		static bool down, up;
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get; internal set; }

		internal static void Reset() { mouseHeld = mouseWasHeld = down = up = false; keysHeld.Clear(); keysWereHeld.Clear(); keysDown.Clear(); touchCount = 0; mousePosition = Vector3.zero; }
		internal static void BeginFrame()
		{
			down = mouseHeld && !mouseWasHeld;
			up = !mouseHeld && mouseWasHeld;
			mouseWasHeld = mouseHeld;
			keysDown = new HashSet<KeyCode>(keysHeld.Where(k => !keysWereHeld.Contains(k)));
			keysWereHeld = new HashSet<KeyCode>(keysHeld);
		}

		/// <summary>
		/// Only button 0 is tracked; any other button always reads as up, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static partial class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static float dpi { get; internal set; } = 320;
	}

	public enum SystemLanguage { English, French, Portuguese, Spanish, ChineseSimplified, Unknown }

	public static partial class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Only prints the address; nothing is opened, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "es": return SystemLanguage.Spanish;
					case "pt": return SystemLanguage.Portuguese;
					// Traditional Chinese gives Unknown here, where Unity has a ChineseTraditional
					// value.
					case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.Unknown : SystemLanguage.ChineseSimplified;
				}
				return c.Name == "" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation { sceneIndex = index };
			EngineHost.LoadAsync(op);
			return op;
		}

		/// <summary>Writes the frame (nothing is drawn: the camera's background colour) as a PNG file.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int k = Math.Max(1, superSize);
			var tex = new Texture2D(Screen.width * k, Screen.height * k);
			tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
			File.WriteAllBytes(filename, tex.EncodeToPNG());
		}
	}

	public static partial class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
	}

	/// <summary>Kept in the file the host names; loaded at start, written on Save and at quit.</summary>
	public static partial class PlayerPrefs
	{
		internal static string file;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}

		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
	}

	public partial class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>The host's registered assets, then files under src/Resources copied beside the program.</summary>
	public static partial class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			if (EngineHost.resources.TryGetValue(path, out Object asset)) return type.IsInstanceOfType(asset) ? asset : null;
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			// Only text assets are read from disk; any other type gives null here, while Unity
			// also loads textures, prefabs and other assets.
			if (!Directory.Exists(dir) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
			string found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
			if (found == null) return null;
			var text = new TextAsset(File.ReadAllText(found)) { name = Path.GetFileName(path) };
			EngineHost.resources[path] = text;
			return text;
		}
	}

	public static partial class Random
	{
		/// <summary>
		/// Seeded with 0, so runs repeat the same numbers unless InitState is called; Unity seeds
		/// itself differently at each start.
		/// </summary>
		static System.Random rnd = new System.Random(0);
		public static void InitState(int seed) { rnd = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : min + rnd.Next(max - min); }
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}

	public partial struct LayerMask
	{
		/// <summary>Unity's own layers, then the project's (Resources/Layers: "index=name" lines).</summary>
		public static int NameToLayer(string layerName)
		{
			string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
			int i = Array.IndexOf(builtIn, layerName);
			if (i >= 0 && layerName != "") return i;
			var layers = Resources.Load<TextAsset>("Layers");
			if (layers == null) return -1;
			foreach (string line in layers.text.Split('\n'))
			{
				string[] kv = line.Trim().Split('=');
				if (kv.Length == 2 && kv[1] == layerName) return int.Parse(kv[0]);
			}
			return -1;
		}
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } public SpaceAttribute() { } }

	/// <summary>The Android bridge on a device with no other app installed.</summary>
	public partial class AndroidJavaObject : IDisposable
	{
		internal string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(className + "." + field); }
		public T Call<T>(string method, params object[] args)
		{
			if (method == "getLaunchIntentForPackage") return default(T);
			return (T)(object)new AndroidJavaObject(className + "." + method + "()");
		}
		public void CallStatic(string method, params object[] args)
		{
			if (className == "com.telbetor.promotion.Unity3d.Unity3dHelper" && method == "showPromotion") telbetor.crosspromo.Promotion.Show();
		}
		public void Dispose() { }
	}
	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Only named in using lines; no member is used.</summary>
	public abstract class Graphic : MonoBehaviour { }
}
