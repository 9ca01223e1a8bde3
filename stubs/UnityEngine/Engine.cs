// Stand-in for the Unity engine (not rebuilt): the player loop. Scenes, prefab assets, messages,
// coroutines, the frame and the driving surface that the host (the Unity player's part) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool loading;
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		static float fixedAccumulator;

		/// <summary>While true, new GameObjects are prefab assets outside the scene.</summary>
		public static bool AssetMode { get; set; }
		public static IEnumerable<GameObject> SceneObjects { get { return scene.Where(g => !g.destroyed).ToList(); } }
		public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Load(value); } }

		public static void Reset()
		{
			scene.Clear(); destroyQueue.Clear(); scenes.Clear(); resources.Clear(); asyncLoads.Clear();
			Coroutines.all.Clear();
			loading = false; AssetMode = false; fixedAccumulator = 0f;
			Time.Reset(); Input.Reset(); PlayerPrefs.Load(null); Random.InitState(0);
			Application.targetFrameRate = -1;
			Screen.width = 720; Screen.height = 1280; Screen.dpi = 320;
			GUI.draws.Clear();
			// The plug-in stand-ins start afresh: their first values back, no handlers, no singletons.
			if (pluginStatics == null)
			{
				pluginStatics = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(EngineHost).Assembly.GetTypes())
					if (t.Namespace != "UnityEngine" && !t.ContainsGenericParameters)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly)
								pluginStatics[f] = typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType == t ? null : f.GetValue(null);
			}
			foreach (var kv in pluginStatics) kv.Key.SetValue(null, kv.Value);
		}
		static Dictionary<FieldInfo, object> pluginStatics;

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
		public static void Seed(int seed) { Random.InitState(seed); }
		public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
		public static void SetMouse(Vector3 screenPos, bool held) { Input.mousePosition = screenPos; Input.mouseHeld = held; }
		public static void SetKeys(params KeyCode[] held) { Input.keysHeld = new HashSet<KeyCode>(held); Input.keysWereHeld.IntersectWith(held); }
		public static void SetTouchCount(int n) { Input.touchCount = n; }
		public static void Quit() { PlayerPrefs.Save(); }

		public static void ApplicationPause(bool paused)
		{
			foreach (Behaviour b in Behaviours()) Messages.Call(b, "OnApplicationPause", paused);
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in scene.ToList()) if (g.transform.parent == null) Messages.DestroyNow(g);
			scene.Clear();
			loading = true;
			try { scenes[index](); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToList())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Messages.Wake(b);
		}

		internal static void Register(GameObject g)
		{
			if (AssetMode) { g.isAsset = true; return; }
			g.inScene = true;
			scene.Add(g);
		}

		internal static IEnumerable<Behaviour> Behaviours()
		{
			foreach (GameObject g in scene.ToList())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToList())
					if (c is Behaviour b && !b.destroyed && b.enabled && b.awoken) yield return b;
			}
		}

		/// <summary>One frame of the player loop on simulated time.</summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			foreach (Behaviour b in Behaviours())
				if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Messages.Call(b, "Start"); }
			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// This fixed-step loop has no cap, so a large dt runs as many FixedUpdate steps as fit
			// into it, whereas Unity limits the catch-up by Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour b in Behaviours()) if (b.started) Messages.Call(b, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			// Only Update runs here, and no LateUpdate follows it, unlike Unity, which calls
			// LateUpdate on every enabled behaviour after Update.
			foreach (Behaviour b in Behaviours()) if (b.started) Messages.Call(b, "Update");
			Coroutines.Resume(false);
			foreach (AsyncOperation op in asyncLoads.ToList()) op.Advance();
			GUI.draws.Clear();
			foreach (Behaviour b in Behaviours()) if (b.started) Messages.Call(b, "OnGUI");
			Coroutines.Resume(true);
			foreach (var d in destroyQueue.ToList())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				Messages.DestroyNow(d.Key);
			}
		}

		internal static void LoadAsync(AsyncOperation op) { asyncLoads.Add(op); }
		internal static void Activate(AsyncOperation op) { asyncLoads.Remove(op); LoadScene(op.sceneIndex); }
	}

	static class Messages
	{
		static Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return cache[(type, name)] = m;
		}

		public static void Call(Component c, string name, object arg = null)
		{
			if (c.destroyed) return;
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			object result;
			try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		/// <summary>Awake the first time the object is active, then OnEnable when enabled.</summary>
		public static void Wake(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		public static void Activate(GameObject g, bool self = false)
		{
			if (!g.activeSelf) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
			foreach (Transform t in g.transform.children.ToList()) Activate(t.gameObject);
		}

		public static void Deactivate(GameObject g)
		{
			if (!g.activeSelf) return;
			foreach (Transform t in g.transform.children.ToList()) Deactivate(t.gameObject);
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
			{
				if (b is MonoBehaviour mb) Coroutines.Stop(mb, c => true);
				if (b.awoken && b.enabled) Call(b, "OnDisable");
			}
		}

		public static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy && g.inScene) Deactivate(g);
				foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
				foreach (Component c in g.components.ToList()) DestroyNow(c);
				if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
				g.destroyed = true;
				EngineHost.scene.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b)
				{
					if (b is MonoBehaviour mb) Coroutines.Stop(mb, x => true);
					if (b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed && b.gameObject.inScene) Call(b, "OnDisable");
					if (b.awoken) Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
	}

	public partial class YieldInstruction { }
	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public abstract partial class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal bool done, atEndOfFrame;
		internal float resumeTime = -1f;
		internal int resumeFrame;
		internal Coroutine waitOn;
		internal CustomYieldInstruction custom;
	}

	static class Coroutines
	{
		internal static List<Coroutine> all = new List<Coroutine>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, root = routine };
			if (!owner.gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); c.done = true; return c; }
			all.Add(c);
			Advance(c);
			return c;
		}

		public static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in all.Where(x => x.owner == owner && which(x)).ToList()) { c.done = true; all.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.root.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.done) { c.done = true; all.Remove(c); return; }
			object y = c.root.Current;
			c.resumeTime = -1f; c.atEndOfFrame = false; c.waitOn = null; c.custom = null;
			c.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) c.atEndOfFrame = true;
			else if (y is Coroutine other) c.waitOn = other;
			else if (y is CustomYieldInstruction ci) c.custom = ci;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.atEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (c.waitOn != null) return c.waitOn.done;
			if (c.custom != null) return !c.custom.keepWaiting;
			if (Time.frameCount < c.resumeFrame) return false;
			return c.resumeTime < 0f || Time.time >= c.resumeTime;
		}

		public static void Resume(bool endOfFrame)
		{
			// Routines waiting on others resume in the same pass once those end.
			bool progressed = true;
			var seen = new HashSet<Coroutine>();
			while (progressed)
			{
				progressed = false;
				foreach (Coroutine c in all.ToList())
				{
					if (c.done || seen.Contains(c) || !Ready(c, endOfFrame)) continue;
					seen.Add(c);
					progressed = true;
					Advance(c);
				}
			}
		}
	}

	public partial class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;

		internal void Advance()
		{
			// Progress here rises by a fixed 0.3 each frame and stops at 0.9. A load that is
			// allowed to activate therefore switches scenes on its third Advance (0.3, 0.6, 0.9,
			// then 1), whereas Unity's progress follows the actual loading work.
			progress = Mathf.Min(0.9f, progress + 0.3f);
			if (progress < 0.9f || !allowSceneActivation) return;
			progress = 1f;
			EngineHost.Activate(this);
		}
	}
}
