using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way example/ does and drives it with its commands.
/// </summary>
static class Play {
	public static StringWriter Log;

	/// <summary>An empty world, with what is logged kept in Log.</summary>
	public static void Fresh() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Log = new StringWriter();
		Console.SetOut(Log);
	}

	/// <summary>Starts at the splash, which makes the kept controllers, then loads the scene.</summary>
	public static void Open(string scene) {
		Fresh();
		Scenes.Start();
		if (scene == Const.SCENE_SPLASH) return;
		Application.LoadLevel(scene);
		Run("wait 0.1");
	}

	public static void Run(params string[] commands) {
		foreach (string command in commands) Program.Run(command);
	}

	public static void Wait(float seconds) { Program.Run("wait " + seconds); }

	public static MainGame Game { get { return GameObject.Find("Main Camera").GetComponent<MainGame>(); } }

	public static CMark[] Marks { get { return Engine.objects.Select(go => go.GetComponent<CMark>()).Where(m => m != null).ToArray(); } }

	/// <summary>The flick that the newest mark asks for.</summary>
	public static string Way(CMark mark) { return "flick " + mark.getCMarkType().ToString().ToLower(); }

	/// <summary>Makes marks until one of that type comes, and leaves only that one.</summary>
	public static CMark NextMark(Const.CMARK_TYPE type) {
		for (int i = 0; i < 500; i++) {
			foreach (CMark old in Marks) UnityEngine.Object.Destroy(old.gameObject);
			Game.nextCreate();
			Engine.Step(0);
			CMark mark = Marks.Single();
			if (mark.getCMarkType() == type) return mark;
		}
		throw new Exception("no " + type + " mark came");
	}

	public static bool Shown(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().enabled; }

	public static int Count(string text) { return Log.ToString().Split(text).Length - 1; }
}
