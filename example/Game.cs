/*
 * Drives the game for a text host. Start points the remote settings at a file, hands Scene0.Build
 * to the player loop and runs the frame that loads scene 0. Execute turns a typed line into one
 * command on the live scene, found by name or type, and then always runs one frame. Tile commands
 * aim with Lowest, which repeats the checks a real tap must pass, and Screen reads the same
 * objects back as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: loads scene 0, runs frames, turns typed commands into a player's taps and
/// button presses, and tells what the screen shows.
/// </summary>
public static class Game {
	static Magija Magija => GameObject.Find ("Main Camera").GetComponent<Magija> ();

	/// <summary>Loads scene 0 and runs its first frame.</summary>
	public static void Start (string settingsFile, bool reverseMode) {
		RemoteSettings.SettingsPath = settingsFile;
		Scene0.ReverseMode = reverseMode;
		PlayerLoop.BuildScene = Scene0.Build;
		SceneManager.LoadScene (0);
		// LoadScene only queues the load, so this frame is the one that destroys the old objects,
		// builds scene 0 and starts its behaviours.
		PlayerLoop.RunFrame ();
	}

	/// <summary>Carries out one command, runs one frame, and returns what went wrong, or null.</summary>
	public static string Execute (string line) {
		// A blank line carries out no command but still runs a frame. A command given without an
		// argument gets "0", so a bare "wait" adds no frames, and any words after the second are
		// ignored.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string error = words.Length == 0 ? null : Command (words [0], words.Length > 1 ? words [1] : "0");
		PlayerLoop.RunFrame ();
		return error;
	}

	static string Command (string name, string argument) {
		Magija magija = Magija;
		switch (name) {
		case "wait":
			Frames (argument);
			return null;
		case "tap":
			Magijosburtai tile = Lowest (false);
			if (tile == null) {
				return "the tap reaches no tile";
			}
			tile.disablebutton ();
			return null;
		case "hold":
			Magijosburtai longTile = Lowest (true);
			if (longTile == null) {
				return "the finger reaches no long tile";
			}
			// The finger goes down, the game runs for the given seconds, and then it lifts. For
			// example, "hold 0.5" keeps it down for 30 frames.
			longTile.StartLongTile ();
			Frames (argument);
			longTile.EndLongTile ();
			return null;
		case "restart":
			magija.StartOver ();
			return null;
		case "songs":
			if (GameObject.Find ("PickASongButton") == null) {
				return "no pick-a-song button";
			}
			magija.OpenSongs ();
			magija.StartOver ();
			return null;
		case "pick":
			ButtonScript[] songs = Object.FindObjectsOfType<ButtonScript> ();
			// The number indexes the song buttons in the order FindObjectsOfType returns them, and
			// only a number past the end is reported.
			int song = int.Parse (argument);
			if (song >= songs.Length) {
				return "no such song button";
			}
			songs [song].PickAsong ();
			return null;
		case "settings":
			Settings ().OpenSetting ();
			return null;
		case "link":
			ButtonsSettingScript[] links = Links ();
			int link = int.Parse (argument);
			if (links == null || link >= links.Length) {
				return "no such link";
			}
			links [link].PickAsong ();
			return null;
		case "close":
			Settings ().CloseSetting ();
			return null;
		case "update":
			if (!magija.MessageBoard.activeInHierarchy) {
				return "no message board";
			}
			magija.MessageButtonAction ();
			return null;
		case "dismiss":
			if (!magija.IsejimoMyg.activeInHierarchy) {
				return "no exit button";
			}
			magija.MessageCanvasExit ();
			return null;
		case "reverse":
			magija.MusicPlayer.GetComponent<BackgroundAudioComponent> ().PlayReverseAudio ();
			return null;
		case "normal":
			magija.MusicPlayer.GetComponent<BackgroundAudioComponent> ().PlayNormalAudio ();
			return null;
		}
		return "unknown command " + name;
	}

	static void Frames (string seconds) {
		// Seconds become a whole count of frames: at 1/60 s a frame, "0.5" gives 30 frames, "0.01"
		// rounds up to 1 and "0" runs none. The invariant culture makes "0.5" parse the same under
		// every locale.
		for (int i = (int)Math.Round (float.Parse (seconds, CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--) {
			PlayerLoop.RunFrame ();
		}
	}

	static float CameraY => Camera.main.transform.position.y;

	static bool OnScreen (Magijosburtai tile) {
		// A tile counts as on screen when its world y is within 5 units of the camera's, above or
		// below.
		return Math.Abs (tile.transform.position.y - CameraY) <= 5;
	}

	static bool Waits (Magijosburtai tile) {
		// A long tile waits until its hold animation shows, and a short one until its button stops
		// being interactable.
		return tile.isThisAlongTile ? !tile.LongTileAnimation.activeSelf : tile.GetComponent<Button> ().interactable;
	}

	/// <summary>The lowest tile on screen of the kind that still waits for a finger, if the finger
	/// reaches it as Unity's input would.</summary>
	static Magijosburtai Lowest (bool isLong) {
		// Among the waiting tiles of the wanted kind that are on screen, the smallest world y
		// comes first, so the tap goes to the tile nearest the bottom.
		Magijosburtai tile = Object.FindObjectsOfType<Magijosburtai> ().Where (t => t.isThisAlongTile == isLong && OnScreen (t) && Waits (t))
			.OrderBy (t => t.transform.position.y).FirstOrDefault ();
		// Even the lowest tile is refused when its image takes no raycasts, its button is off, or
		// the UI's canvas group blocks no raycasts, since any of these stops a tap reaching it.
		bool reached = tile != null && tile.GetComponent<Image> ().raycastTarget && tile.GetComponent<Button> ().interactable
			&& Magija.UI.GetComponent<CanvasGroup> ().blocksRaycasts;
		return reached ? tile : null;
	}

	static Settingscontroler Settings () {
		return GameObject.Find ("TheSettingsCanvas").GetComponent<Settingscontroler> ();
	}

	/// <summary>The link buttons on top: the settings are rebuilt over the old buttons, so the
	/// last of them are the ones seen and tapped. Null while the settings canvas is hidden.</summary>
	static ButtonsSettingScript[] Links () {
		Settingscontroler settings = Settings ();
		ButtonsSettingScript[] buttons = Object.FindObjectsOfType<ButtonsSettingScript> ();
		// Only the last StringsForLinks.Length buttons are kept, which are the newest set. For
		// example, with two links and six buttons found, the first four are dropped.
		return settings.GetComponent<Canvas> ().enabled ? buttons.Skip (buttons.Length - settings.StringsForLinks.Length).ToArray () : null;
	}

	/// <summary>What the screen shows.</summary>
	public static string Screen () {
		Magija magija = Magija;
		var screen = new StringBuilder ();
		// The camera's up vector pointing down means it has turned past 90 degrees, and only that
		// upside-down state is reported.
		bool turned = (Camera.main.transform.rotation * Vector3.up).y < 0;
		screen.Append (FormattableString.Invariant ($"view at {CameraY:0.0}{(turned ? ", turned 180 degrees" : "")}; tiles, lowest first:"));
		foreach (Magijosburtai tile in Object.FindObjectsOfType<Magijosburtai> ().Where (OnScreen).OrderBy (t => t.transform.position.y)) {
			Transform placed = tile.isThisAlongTile ? tile.transform.parent : tile.transform;
			// The lane is the index of the tile's x in the lane table, or -1 when it matches none
			// exactly. A long tile's x is read from its wrapper.
			int lane = Array.IndexOf (magija.kurlavaperx, placed.localPosition.x);
			// Heights are relative to the camera, so 0.0 is the middle of the view, and a tile
			// that no longer waits is marked done.
			screen.Append (FormattableString.Invariant ($" [lane {lane}{(tile.isThisAlongTile ? " long" : "")} at {tile.transform.position.y - CameraY:0.0}{(Waits (tile) ? "" : " done")}]"));
		}
		screen.AppendLine ();
		if (magija.textaskurprdz.activeInHierarchy) {
			screen.AppendLine ("tap to start");
		}
		if (magija.kieklavos.gameObject.activeInHierarchy) {
			screen.AppendLine ("score " + magija.kieklavos.text);
		}
		if (magija.UIdead.activeInHierarchy) {
			screen.AppendLine ("dead: score " + magija.deathtext.text + ", best " + magija.deathcbesttext.text);
		}
		if (magija.MessageBoard.activeInHierarchy) {
			screen.AppendLine ("message board: an update is out" + (magija.IsejimoMyg.activeInHierarchy ? "; exit button shown" : "; no exit button"));
		}
		foreach (ButtonScript song in Object.FindObjectsOfType<ButtonScript> ()) {
			screen.AppendLine ("song: " + song.SongText.text + " | " + song.ArtistText.text + " | " + (song.LockUnlockImage.activeSelf ? "locked" : "unlocked") + " | countdown \"" + song.counterText.text + "\"");
		}
		ButtonsSettingScript[] links = Links ();
		for (int i = 0; links != null && i < links.Length; i++) {
			screen.AppendLine ("link " + i + ": " + links [i].Text.text);
		}
		AudioSource music = magija.MusicPlayer.GetComponent<AudioSource> ();
		screen.Append (FormattableString.Invariant ($"music: {music.clip.name}, {(music.isPlaying ? "playing" : "stopped")}, pitch {music.pitch}, volume {music.volume:0.00}"));
		return screen.ToString ();
	}
}
