// The player's side of the game: boots the build on a PlayerPrefs file and a Random seed, then runs
// typed commands, each of which feeds input and pumps frames on simulated time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Player
{
	const float Frame = 1f / 60f;

	/// <summary>The screens `show` lists when they are on.</summary>
	static readonly string[] Screens = {
		"UI_MainMenu", "UI_Score", "UI_Currency", "UI_Pause", "Line", "Line1", "Line2", "UI_StatsMenu",
		"UI_FreeGiftScreen", "UI_VideoAdsScreen", "UI_ShareReward", "UI_GiftMachineEntry", "UI_SlideMenuManager",
		"UI_ItemsHolder", "UI_InfoScreen", "UI_RandomUnlockCharacter" };

	public Player(string prefsFile, int seed)
	{
		EngineHost.Reset();
		EngineHost.SetScreen(720, 1280, 320);
		EngineHost.Seed(seed);
		EngineHost.PrefsFile = prefsFile;
		Scenes.Register();
		EngineHost.LoadScene(0);
		// The intro, then scene 1, which creates the main level a second later.
		for (int i = 0; i < 600 && Game == null; i++) EngineHost.Step(Frame);
		EngineHost.Step(Frame);
	}

	/// <summary>The main level's GameManager, once it is in the scene.</summary>
	public GameManager Game
	{
		get { return EngineHost.SceneObjects.Select(g => g.GetComponent<GameManager>()).FirstOrDefault(m => m != null); }
	}

	/// <summary>Runs one typed command and returns what it prints (empty for none).</summary>
	public string Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		try
		{
			switch (w[0].ToLowerInvariant())
			{
				case "tap": return Tap(Number(w, 1), Number(w, 2));
				case "press": return Press(string.Join(" ", w.Skip(1)));
				case "drag": return Drag(Number(w, 1), Number(w, 2), Number(w, 3), Number(w, 4));
				case "key": return Key(w.Skip(1));
				case "touches": EngineHost.SetTouchCount((int)Number(w, 1)); EngineHost.Step(Frame); EngineHost.SetTouchCount(0); return "";
				case "wait": Wait(Number(w, 1)); return "";
				case "pause": EngineHost.ApplicationPause(true); return "";
				case "resume": EngineHost.ApplicationPause(false); return "";
				case "show": return Show();
				case "quit": EngineHost.Quit(); return "bye";
			}
		}
		catch (FormatException e) { return e.Message; }
		return "unknown command: " + w[0] + " (tap X Y, press NAME, drag X1 Y1 X2 Y2, key K..., touches N, wait SECONDS, pause, resume, show, quit)";
	}

	static float Number(string[] w, int i)
	{
		float f;
		if (w.Length <= i || !float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			throw new FormatException(w[0] + ": a number is missing or wrong");
		return f;
	}

	static void Wait(float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--) EngineHost.Step(Frame);
	}

	/// <summary>A touch at screen pixels (from the bottom left): down for a frame, then up for a frame.</summary>
	static string Tap(float x, float y)
	{
		Vector3 p = new Vector3(x, y, 0);
		EngineHost.SetMouse(p, true);
		EngineHost.Step(Frame);
		EngineHost.SetMouse(p, false);
		EngineHost.Step(Frame);
		return "";
	}

	/// <summary>Taps the middle of the active object of that name.</summary>
	static string Press(string name)
	{
		GameObject g = EngineHost.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (g == null) return "no active object named '" + name + "'";
		Vector3 world = g.transform.position;
		Collider2D c = g.GetComponent<Collider2D>();
		if (c != null) world = g.transform.TransformPoint(c.offset);
		if (!OnScreen(world)) return name + " is off screen";
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return Tap(s.x, s.y);
	}

	static bool OnScreen(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return s.x >= 0 && s.y >= 0 && s.x <= Screen.width && s.y <= Screen.height;
	}

	/// <summary>A finger down at one point, moved to the other over a third of a second, then lifted.</summary>
	static string Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 20;
		for (int i = 0; i <= steps; i++)
		{
			EngineHost.SetMouse(new Vector3(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, 0), true);
			EngineHost.Step(Frame);
		}
		EngineHost.SetMouse(new Vector3(x2, y2, 0), false);
		EngineHost.Step(Frame);
		return "";
	}

	/// <summary>Holds the keys for one frame.</summary>
	static string Key(IEnumerable<string> names)
	{
		var keys = new List<KeyCode>();
		foreach (string n in names)
		{
			KeyCode k;
			if (!Enum.TryParse(n, true, out k) || int.TryParse(n, out _)) return "unknown key: " + n;
			keys.Add(k);
		}
		if (keys.Count == 0) return "key: name the keys to hold, e.g. key space s";
		EngineHost.SetKeys(keys.ToArray());
		EngineHost.Step(Frame);
		EngineHost.SetKeys();
		return "";
	}

	/// <summary>What the screen shows: state, score, coins, screens, buttons, banners, texts and the shapes in play.</summary>
	string Show()
	{
		GameManager gm = Game;
		var o = new StringBuilder();
		o.AppendLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}s  timeScale {1:0.##}", Time.realtimeSinceStartup, Time.timeScale));
		if (gm == null) return o.Append("loading").ToString();
		o.AppendLine(string.Format("state {0}{1}  score {2}  record {3}  coins {4}", gm.GameState, gm.gameController.tutorial ? " (tutorial)" : "",
			gm.scoreManager.getScore(), gm.statsManager.loadlRecord(), gm.currencyManager.getCoins()));
		o.AppendLine(string.Format("sound {0}  language {1}  character {2}{3}", gm.soundManager.isMute ? "off" : "on",
			SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode, gm.slideChars.getActiveCharacterID(), gm.gameController.mixFrutal ? " (mix)" : ""));
		List<GameObject> scene = EngineHost.SceneObjects.Where(g => g.activeInHierarchy).ToList();
		o.AppendLine("screens: " + string.Join(", ", Screens.Where(n => scene.Any(g => g.name == n))));
		o.AppendLine("buttons: " + string.Join(", ", scene.Where(g => (g.GetComponent<buttonActionNonUI>() != null || g.name == "ButtonAction")
			&& OnScreen(g.transform.position)).Select(g => g.name)));
		// The banners' texts, each on its line; every other text on the screen on one line.
		string[] banners = { "UI_Banner", "BigBanner", "LogBanner", "LogBanner(Clone)" };
		var texts = new List<string>();
		foreach (GameObject g in scene)
		{
			TextMesh t = g.GetComponent<TextMesh>();
			GameObject banner = g.transform.GetAncestors().Select(a => a.gameObject).Prepend(g).FirstOrDefault(a => banners.Contains(a.name));
			if (banner == g) o.AppendLine((g.name == "UI_Banner" ? "banner" : g.name == "BigBanner" ? "big banner" : "log banner") + ": "
				+ string.Join(" / ", g.GetComponentsInTree<TextMesh>().Select(x => x.text).Where(x => x.Length > 0)));
			else if (banner == null && t != null && t.text.Length > 0) texts.Add(g.name + " \"" + t.text + "\"");
		}
		o.AppendLine("texts: " + string.Join(", ", texts));
		var shapes = (GameObject[])typeof(GameController).GetField("_spriteAux", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gm.gameController);
		shapes = (shapes ?? new GameObject[0]).Where(s => s != null && s.activeInHierarchy).ToArray();
		foreach (GameObject s in shapes)
		{
			Rigidbody2D rb = s.GetComponent<Rigidbody2D>();
			o.AppendLine(string.Format(CultureInfo.InvariantCulture, "shape {0} {1} at ({2:0.00}, {3:0.00}) velocity ({4:0.0}, {5:0.0}){6}", s.name, s.tag,
				s.transform.position.x, s.transform.position.y, rb.velocity.x, rb.velocity.y, rb.isKinematic ? " held" : ""));
		}
		int pieces = scene.Count(g => g.GetComponent<SlicedSprite>() != null && !shapes.Contains(g));
		if (pieces > 0) o.AppendLine("pieces: " + pieces);
		return o.ToString().TrimEnd();
	}
}

static class TreeExtensions
{
	public static IEnumerable<Transform> GetAncestors(this Transform t)
	{
		for (Transform p = t.parent; p != null; p = p.parent) yield return p;
	}

	/// <summary>The components of the object and of its active descendants.</summary>
	public static IEnumerable<T> GetComponentsInTree<T>(this GameObject g) where T : Component
	{
		T own = g.GetComponent<T>();
		if (own != null) yield return own;
		foreach (Transform child in g.transform)
			if (child.gameObject.activeSelf)
				foreach (T t in child.gameObject.GetComponentsInTree<T>()) yield return t;
	}
}
