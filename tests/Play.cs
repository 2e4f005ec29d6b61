using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps its state in statics, as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays scene 0 through the example, as a new install would.</summary>
static class Play {
	public static Magija Magija => GameObject.Find ("Main Camera").GetComponent<Magija> ();
	public static float CameraY => Camera.main.transform.position.y;

	/// <summary>Loads scene 0 with the operator's settings given as key=value lines (none: no
	/// settings file).</summary>
	public static void Start (bool reverseMode, params string[] settings) {
		// The last test's scene settles first: a pending load, then the remote update it asked for.
		PlayerPrefs.DeleteAll ();
		if (PlayerLoop.BuildScene != null) {
			PlayerLoop.RunFrame ();
			PlayerLoop.RunFrame ();
		}
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
		Magija.adsvar = 1;
		MusicControler.SongCanvasTracker = 0;
		string file = null;
		if (settings.Length > 0) {
			file = Path.GetTempFileName ();
			File.WriteAllLines (file, settings);
		}
		Game.Start (file, reverseMode);
	}

	public static void Start (params string[] settings) {
		Start (false, settings);
	}

	/// <summary>Types the commands; returns what the example printed beside the screen.</summary>
	public static string Do (params string[] commands) {
		return Output (() => {
			foreach (string command in commands) {
				Console.WriteLine (Game.Execute (command));
			}
		});
	}

	/// <summary>What the action printed.</summary>
	public static string Output (Action action) {
		var output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>Taps the tiles and briefly holds the long ones as they come, so that none passes.</summary>
	public static void KeepTapping (float seconds) {
		for (int frames = 0; frames < seconds * 60; frames += 2) {
			Do ("tap");
			if (!Do ("hold 0.02").Contains ("no long tile")) {
				frames++;
			}
		}
	}

	public static Magijosburtai[] Tiles => Object.FindObjectsOfType<Magijosburtai> ().OrderBy (t => t.transform.position.y).ToArray ();
}
