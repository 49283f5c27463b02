// The host: does Unity's part for the game. It builds the scenes that the scripts load, runs frames, and turns a
// player's typed commands into input:
//   wait SECONDS | tap NAME | tapobj NAME | swipe left|right|up|down | key KEYCODE | button LABEL | state | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every input method advances the frames it needs itself, so one command is one whole interaction;
/// Run turns a line of text into one of these calls.
/// </summary>
public class Host
{
	/// <summary>
	/// Becomes true once the quit command sets Engine.QuitRequested, and Frames stops on it.
	/// </summary>
	public bool Quit { get { return Engine.QuitRequested; } }

	// A new game engine, with its PlayerPrefs in a file (null: kept in memory only), at the first scene.
	public Host(string prefsFile = null, string scene = "MenuBegin", TextWriter output = null)
	{
		// The engine is reset before its output, PlayerPrefs, scene builder and prefabs are set,
		// and all of these come before the first LoadLevel.
		Engine.Reset();
		Engine.Out = new CollapsingWriter(output ?? Console.Out);
		PlayerPrefs.Load(prefsFile);
		Engine.SceneBuilder = Scenes.Build;
		Engine.Build(Scenes.RegisterPrefabs);
		Engine.LoadLevel(scene);
	}

	public void Run(string line)
	{
		// Splits at the first space only: "tap Attack Lightning" gives command tap and argument
		// "Attack Lightning", so names with spaces survive; the argument is then trimmed.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing, so a command script can carry
		// comments.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				float seconds;
				// Invariant culture, so "0.5" parses the same on every machine; a bad number runs
				// no frames.
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Wait(seconds);
				else Say("wait needs a number of seconds");
				break;
			case "tap": Tap(arg); break;
			case "tapobj": TapObject(arg); break;
			case "swipe": Swipe(arg); break;
			case "key": Key(arg); break;
			case "button": Button(arg); break;
			case "state": Engine.Log(State()); break;
			case "quit": Engine.QuitRequested = true; break;
			default: Say("unknown command: " + words[0]); break;
		}
		// Flushing writes any pending repeat count and clears the writer's memory, so repeats
		// never fold across two commands.
		Engine.Out.Flush();
	}

	static void Say(string line) { Engine.Log(line); }

	public void Frames(int count)
	{
		// Stops early once quit is asked for.
		for (int i = 0; i < count && !Quit; i++) Engine.Frame();
	}

	/// <summary>
	/// Seconds over the frame time, rounded to the nearest with ties to even and at least one: wait
	/// 0 still runs one frame.
	/// </summary>
	public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime))); }

	// The element of that name that a player sees: active, and the one nearest the front.
	static GUIElement Element(string name)
	{
		// Sorted by z ascending and the last taken, so the highest z wins, matching Kit's rule
		// that a higher z is in front; OrderBy is stable, so at equal z the later element wins.
		return GUILayer.Elements().Where(e => e.name == name).OrderBy(e => e.transform.position.z).LastOrDefault();
	}

	public void Tap(string name)
	{
		GUIElement e = Element(name);
		if (e == null) { Say("no active element named " + name); return; }
		// An active element shifted off the screen, such as the battle cards before they slide in,
		// is reported and not pressed.
		if (!OnScreen(e)) Say(name + " is off the screen");
		else Press(e.GetScreenRect().center);
	}

	static bool OnScreen(GUIElement e)
	{
		Vector2 p = e.GetScreenRect().center;
		// The centre must lie within the screen, edges included.
		return p.x >= 0f && p.y >= 0f && p.x <= Screen.width && p.y <= Screen.height;
	}

	public void TapObject(string name)
	{
		// Camera.main is the camera tagged MainCamera, such as the one BattleScene builds.
		GameObject go = GameObject.Find(name);
		Camera cam = Camera.main;
		if (go == null) { Say("no active object named " + name); return; }
		if (cam == null) { Say("no camera to see " + name); return; }
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		// A z at or below zero means the point is behind the camera, where its x and y mean
		// nothing.
		if (p.z <= 0f) Say(name + " is behind the camera");
		else Press(new Vector2(p.x, p.y));
	}

	void Press(Vector2 point)
	{
		// Began and Ended go on separate frames so a script reading the touch once per frame sees
		// both.
		Input.SetPointer(point, TouchPhase.Began);
		Frames(1);
		Input.SetPointer(point, TouchPhase.Ended);
		Frames(1);
	}

	public void Swipe(string direction)
	{
		Vector2 d;
		switch (direction)
		{
			case "left": d = new Vector2(-1f, 0f); break;
			case "right": d = new Vector2(1f, 0f); break;
			case "up": d = new Vector2(0f, 1f); break;
			case "down": d = new Vector2(0f, -1f); break;
			default: Say("swipe left, right, up or down"); return;
		}
		// From the screen centre: one Began frame, three Stationary, four Moved steps of 100 px,
		// then Ended at 400 px, nine frames in all; swipe right ends at (w/2 + 400, h/2).
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Input.SetPointer(start, TouchPhase.Began);
		Frames(1);
		for (int i = 0; i < 3; i++)
		{
			Input.SetPointer(start, TouchPhase.Stationary);
			Frames(1);
		}
		for (int i = 1; i <= 4; i++)
		{
			Input.SetPointer(start + d * (100f * i), TouchPhase.Moved);
			Frames(1);
		}
		Input.SetPointer(start + d * 400f, TouchPhase.Ended);
		Frames(1);
	}

	public void Key(string name)
	{
		KeyCode key;
		// Case is ignored, so "space" and "Space" name the same key.
		if (!Enum.TryParse(name, true, out key)) { Say("no key named " + name); return; }
		Input.PressKey(key);
		Frames(1);
		Input.ReleaseKey(key);
		Frames(1);
	}

	public void Button(string label)
	{
		// A label absent from GUI.Labels is reported and nothing is clicked.
		if (!GUI.Labels.Contains(label)) { Say("no button labelled " + label); return; }
		GUI.Click(label);
		Frames(1);
	}

	public string State()
	{
		List<string> lines = new List<string> { "scene: " + Engine.LoadedLevel };
		lines.Add("screen: " + string.Join(", ", GUILayer.Elements().Where(OnScreen).Select(Describe)));
		if (GUI.Labels.Count > 0) lines.Add("buttons: " + string.Join(", ", GUI.Labels));
		if (IAP_Controller.instance != null)
			lines.Add("coins: " + IAP_Controller.instance.GetCoins() + "  ambrosia: " + IAP_Controller.instance.GetAmbrosia()
				+ "  boosters x3: " + IAP_Controller.instance.GetNumberOfBoosterX3() + "  x5: " + IAP_Controller.instance.GetNumberOfBoosterX5());
		BattleModeGeneric battle = UnityEngine.Object.FindObjectOfType<BattleModeGeneric>();
		// A battle is described only once both of its players are set; the tutorial below follows
		// the same rule.
		if (battle != null && battle.player1 != null && battle.player2 != null) lines.Add(Scenes.DescribeBattle(battle));
		BattleModeTutorial tutorial = UnityEngine.Object.FindObjectOfType<BattleModeTutorial>();
		if (tutorial != null && tutorial.player1 != null && tutorial.player2 != null) lines.Add(Scenes.DescribeBattle(tutorial));
		characterCustomizationScript bench = UnityEngine.Object.FindObjectOfType<characterCustomizationScript>();
		if (bench != null) lines.Add(Scenes.DescribeBench(bench));
		return string.Join("\n", lines);
	}

	static string Describe(GUIElement e)
	{
		GUIText t = e as GUIText;
		// A text element with text shows as name='text', any other by its name alone.
		return t != null && t.text.Length > 0 ? e.name + "='" + t.text + "'" : e.name;
	}

	// Writes the log, folding the lines that repeat frame after frame (one line, or two in turn) into a count.
	class CollapsingWriter : TextWriter
	{
		readonly TextWriter inner;
		string last, beforeLast;
		int repeats;

		public CollapsingWriter(TextWriter inner) { this.inner = inner; }
		public override System.Text.Encoding Encoding { get { return inner.Encoding; } }

		public override void WriteLine(string line)
		{
			// A line equal to either of the last two is only counted: A, B, A, B, A writes A and B
			// and folds three, and the next different line first writes "(repeated: 3 more
			// lines)".
			if (line == last || line == beforeLast) repeats++;
			else
			{
				Count();
				inner.WriteLine(line);
			}
			// The history shifts on every line, repeated or not.
			beforeLast = last;
			last = line;
		}

		void Count()
		{
			if (repeats > 0) inner.WriteLine("  (repeated: " + repeats + " more lines)");
			repeats = 0;
		}

		public override void Flush()
		{
			Count();
			// With the history cleared, the first line after a flush is always written.
			last = beforeLast = null;
			inner.Flush();
		}
	}
}
