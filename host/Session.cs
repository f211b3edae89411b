// Host: the command interpreter that stands in for the device. It starts the game as the engine
// would (loader scene, then "GameScene") and turns typed commands into touches, keys, alert answers,
// focus, network state and elapsed frames. Program reads stdin into it; tests drive it directly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Evt = POINTER_INFO.INPUT_EVENT;

public class Session
{
	/// <summary>Set by quit, or when the game asked the app to quit.</summary>
	public bool Finished { get; private set; }

	/// <summary>A fresh engine and store; returns once the main menu is up and its squirrel in place.</summary>
	public static Session Start()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Engine.RegisterScene("Loader", GameScene.BuildLoader);
		Engine.RegisterScene("GameScene", GameScene.Build);
		Course.Register();
		Application.LoadLevel("Loader");
		GameObject menu = null;
		for (int i = 0; i < 100 && (menu = GameObject.Find("GUI/MainMenuFree") ?? GameObject.Find("GUI/MainMenu")) == null; i++)
			Engine.Step();
		// The menu's squirrel slides in.
		Transform squirrel = menu.GetComponent<GUIScreenTransitionInMainMenu>().Squirrel;
		for (int i = 0; i < 100 && AnimManager.Instance.HasActions(squirrel); i++)
			Engine.Step();
		return new Session();
	}

	/// <summary>Runs one command line; returns the lines printed meanwhile.</summary>
	public string Run(string commandLine)
	{
		int from = Engine.Log.Count;
		string[] w = commandLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? commandLine.Trim().Substring(w[0].Length).Trim() : "";
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": break;
				case "tap": Tap(rest); break;
				case "drag": Drag(string.Join(" ", w.Skip(1).Take(w.Length - 5)), w.Skip(w.Length - 4).Select(Number).ToArray()); break;
				case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Engine.Step(); break;
				case "alert": EtceteraAndroidManager.AnswerAlert(rest.ToUpperInvariant()); Engine.Step(); break;
				case "wait": Engine.Run(Number(rest)); break;
				case "show": Show(rest); break;
				case "focus": Engine.Broadcast("OnApplicationFocus", true); Engine.Step(); break;
				case "net": Application.internetReachability = rest == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
				case "quit": Engine.QuitRequested = true; break;
				default: Debug.Log("? commands: tap PATH, drag PATH X0 Y0 X1 Y1, key Escape, alert YES|NO, wait SECONDS, show [PATH], focus, net on|off, quit"); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Debug.Log("? cannot read: " + commandLine);
		}
		// The app closes on quit, or when the game quits itself (the back key on a main menu).
		if (Engine.QuitRequested && !Finished)
		{
			Finished = true;
			Engine.Broadcast("OnApplicationQuit", null);
		}
		return string.Join("\n", Engine.Log.Skip(from));
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Transform Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) Debug.Log("? no active object " + path);
		return go == null ? null : go.transform;
	}

	/// <summary>A press and a tap at the control's screen position.</summary>
	static void Tap(string path)
	{
		Transform t = Find(path);
		if (t == null) return;
		Vector3 p = UIManager.ScreenPosOf(t);
		UIManager.instance.Pointer(Evt.PRESS, t, p);
		UIManager.instance.Pointer(Evt.TAP, t, p);
		Engine.Step();
	}

	/// <summary>Press at the start, drag in steps a frame apart, release at the end. "-" is the game view.</summary>
	static void Drag(string path, float[] xy)
	{
		Transform t = path == "-" ? null : Find(path);
		if (t == null && path != "-") return;
		Vector3 from = new Vector3(xy[0], xy[1], 0f), to = new Vector3(xy[2], xy[3], 0f);
		const int steps = 5;
		UIManager.instance.Pointer(Evt.PRESS, t, from);
		Engine.Step();
		for (int i = 1; i <= steps; i++)
		{
			UIManager.instance.Pointer(Evt.DRAG, t, Vector3.Lerp(from, to, (float)i / steps));
			Engine.Step();
		}
		UIManager.instance.Pointer(Evt.RELEASE, t, to);
		Engine.Step();
	}

	static void Show(string path)
	{
		if (path != "")
		{
			Transform t = Find(path);
			// The object's own line also gives where it is and its turn.
			if (t != null) Tree(t, "", string.Format(CultureInfo.InvariantCulture, ": world ({0:0}, {1:0}, {2:0}), turn {3:0}",
				Round(t.position.x), Round(t.position.y), Round(t.position.z), Round(t.eulerAngles.z)));
			return;
		}
		GameManager gm = GameManager.Instance;
		Camera guiCam = GameObject.Find("GUI/GUICam").GetComponent<Camera>();
		foreach (Transform root in GameObject.Find("GUI").transform)
		{
			if (!root.gameObject.activeSelf || new[] { "GUICam", "GameHud", "Iris", "KudosHolder" }.Contains(root.name)) continue;
			// Texts off the screen (pages not swiped to, views pushed aside) or scaled to nothing are left out.
			IEnumerable<string> texts = root.GetComponentsInChildren<SpriteText>()
				.Where(s => s.Text != "" && OnScreen(guiCam.WorldToScreenPoint(s.transform.position))
					&& s.transform.lossyScale.x != 0f && s.transform.lossyScale.y != 0f)
				.Select(s => s.name + " " + Quote(s.Text));
			Debug.Log("screen " + root.name + (texts.Any() ? ": " + string.Join(", ", texts) : ""));
		}
		if (gm.GameHud.gameObject.activeInHierarchy)
			Debug.Log("hud: hole " + gm.HoleNumber.Text + ", par " + gm.ParNumber.Text + ", strokes " + gm.StrokeNumber.Text);
		if (Kudos.Instance && Kudos.Instance.kudosShowing != Kudos.KudosType.NONE)
			Debug.Log("kudos: " + string.Join(", ", Kudos.Instance.GetComponentsInChildren<SpriteText>().Select(s => s.Text)));
		if (gm.Acorn.gameObject.activeInHierarchy)
			Debug.Log("acorn: world " + Xy(gm.Acorn.position) + ", screen " + Xy(gm.GameCam.WorldToScreenPoint(gm.Acorn.position)));
		Debug.Log("camera: " + Xy(gm.GameCam.transform.position));
	}

	/// <summary>The object and its active children, one a line, with texts and the method a tap sends.</summary>
	static void Tree(Transform t, string indent, string where = "")
	{
		SpriteText text = t.GetComponent<SpriteText>();
		UIButton button = t.GetComponent<UIButton>();
		Debug.Log(indent + t.name + (text != null && text.Text != "" ? " " + Quote(text.Text) : "")
			+ (button != null && button.methodToInvoke != null ? " [tap: " + button.methodToInvoke + "]" : "") + where);
		foreach (Transform child in t)
			if (child.gameObject.activeSelf) Tree(child, indent + "  ");
	}

	static bool OnScreen(Vector3 p) { return p.x >= -1f && p.x <= Screen.width + 1f && p.y >= -1f && p.y <= Screen.height + 1f; }
	static string Quote(string s) { return "\"" + s.Replace("\n", " ").Trim() + "\""; }
	static string Xy(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", Round(v.x), Round(v.y)); }
	static float Round(float f) { return (float)Math.Round(f) == 0f ? 0f : (float)Math.Round(f); }
}
