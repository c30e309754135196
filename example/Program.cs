// The start: loads the splash scene, then drives frames and input from commands typed on standard
// input, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {

	public const float FRAME = 1f / 30;

	public static void Main() {
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) Run(line.Trim());
		}
	}

	/// <summary>
	/// wait S, tap NAME, flick up|down|left|right, show.
	/// </summary>
	public static void Run(string command) {
		string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "wait":
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) wait(seconds);
				else Console.WriteLine("wait needs seconds, e.g. wait 2");
				break;
			case "tap":
				tap(arg);
				break;
			case "flick":
				flick(arg);
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine("unknown command: " + command + " (wait S, tap NAME, flick up|down|left|right, show)");
				break;
		}
	}

	static void wait(float seconds) {
		for (int i = (int)Math.Round(seconds / FRAME); i > 0; i--) Engine.Step(FRAME);
	}

	/// <summary>
	/// Presses on the screen point of the active object of that name for one frame, then releases
	/// there the next; of several, the nearest to the camera, those that can be touched first.
	/// </summary>
	static void tap(string name) {
		GameObject target = null;
		foreach (GameObject go in Engine.objects) {
			if (go.name != name || !go.activeInHierarchy) continue;
			if (target == null || (tappable(go) == tappable(target) ? depth(go) < depth(target) : tappable(go))) target = go;
		}
		if (target == null) {
			Console.WriteLine("no active object named " + name);
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Engine.Press(point);
		Engine.Step(FRAME);
		Engine.Release(point);
		Engine.Step(FRAME);
	}

	static bool tappable(GameObject go) {
		BoxCollider box = go.GetComponent<BoxCollider>();
		return box != null && box.enabled;
	}

	static float depth(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position).z; }

	/// <summary>
	/// Presses at the screen centre, and the next frame releases 200 pixels that way.
	/// </summary>
	static void flick(string way) {
		Dictionary<string, Vector3> ways = new Dictionary<string, Vector3> {
			{ "up", Vector3.up }, { "down", Vector3.down }, { "left", Vector3.left }, { "right", Vector3.right }
		};
		if (!ways.ContainsKey(way)) {
			Console.WriteLine("flick up, down, left or right");
			return;
		}
		Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Engine.Press(centre);
		Engine.Step(FRAME);
		Engine.Release(centre + ways[way] * 200);
		Engine.Step(FRAME);
	}

	/// <summary>
	/// The scene and the time, then each active top-level object: name, position, text, a mark's
	/// direction and the clips playing.
	/// </summary>
	static void show() {
		Console.WriteLine("scene " + Application.loadedLevelName + " at " + Time.time.ToString("F2") + " s");
		foreach (GameObject go in Engine.objects) {
			if ((object)go.transform.parent != null || !go.activeSelf) continue;
			string line = "  " + go.name + " " + go.transform.position;
			foreach (TextMesh text in go.transform.GetComponentsInChildren<TextMesh>()) line += " text \"" + text.text + "\"";
			CMark mark = go.GetComponent<CMark>();
			if (mark != null) line += " mark " + mark.getCMarkType();
			foreach (AudioSource source in go.transform.GetComponentsInChildren<AudioSource>()) {
				if (source.isPlaying) line += " playing " + source.clip.name;
			}
			Console.WriteLine(line);
		}
	}
}
