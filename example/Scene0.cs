/*
 * Builds the objects of scene 0 in code whenever the player loop loads a scene, setting each
 * script's fields as the scene file would. The order matters: the camera carrying Magija is made
 * first so its Start runs ahead of the others, and the prefabs sit under an inactive parent so
 * only their copies take part. Tile makes both tile prefabs, and Child and Label make named
 * children at their parent's origin.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 in code, as the scene file would hold it, with the names the scripts look up.
/// </summary>
public static class Scene0 {
	/// <summary>The scene's setting of Magija.ReverseMode.</summary>
	public static bool ReverseMode;

	/// <summary>
	/// The index is ignored, so every scene load builds this same scene.
	/// </summary>
	public static void Build (int index) {
		// Made first, so that Magija's Start loads the settings before the other scripts start.
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		var magija = camera.AddComponent<Magija> ();
		// Copied from the static field that Game.Start sets before loading, so a reload keeps the
		// same mode.
		magija.ReverseMode = ReverseMode;
		// The x of each of the four lanes in canvas units. Game.Screen finds a tile's lane by
		// matching its x against this table.
		magija.kurlavaperx = new float[] { -204, -68, 68, 204 };
		magija.deadsound = new AudioClip { name = "dead" };

		// Prefabs live under an inactive object, so only their copies run.
		var prefabs = new GameObject ("Prefabs");
		prefabs.SetActive (false);
		magija.lava = Tile (prefabs, false);
		// The long tile sits inside this wrapper, while the short prefab is the tile itself, so a
		// long tile's lane x lives on its parent.
		magija.lavalong = new GameObject ("lavalong");
		magija.lavalong.transform.SetParent (prefabs.transform, false);
		Tile (magija.lavalong, true);

		// Magija adds a tile of 137.26 canvas units for each 2.45 units the camera rises.
		magija.UI = new GameObject ("UI");
		magija.UI.AddComponent<Canvas> ();
		magija.UI.AddComponent<CanvasGroup> ();
		// This scale turns canvas units into world units: a short tile's 137.26 units become
		// 137.26 × 2.45 / 137.26 = 2.45 world units, one step of the camera.
		magija.UI.transform.localScale = new Vector3 (2.45f / 137.26f, 2.45f / 137.26f, 1);
		var start = Object.Instantiate (magija.lava);
		start.transform.SetParent (magija.UI.transform, false);
		// The first tile is a copy already on the canvas, in lane 1 (x -68) with lavaid 1. Its y
		// of -192.96 canvas units is about -3.44 world units, inside Game's 5-unit window around a
		// camera at y 0.
		start.GetComponent<Magijosburtai> ().lavaid = 1;
		start.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (magija.kurlavaperx [1], -192.96f);
		magija.textaskurprdz = Label ("tap to start", magija.UI).gameObject;

		var settings = new GameObject ("TheSettingsCanvas");
		settings.AddComponent<Canvas> ();
		var links = settings.AddComponent<Settingscontroler> ();
		// Each label pairs with the URL at the same index, and Game.Links keeps as many buttons as
		// there are labels.
		links.StringsForLinks = new[] { "Privacy policy", "More games" };
		links.Urls = new[] { "", "https://play.google.com" };
		links.SongButton = Child ("LinkButton", prefabs);
		links.SongButton.AddComponent<Button> ();
		links.SongButton.AddComponent<ButtonsSettingScript> ().Text = Label ("Text", links.SongButton);
		links.Content = Child ("Content", settings);
		links.SongShopCanvas = settings;

		new GameObject ("TextInGame").AddComponent<Animator> ();
		magija.MusicPlayer = new GameObject ("MusicPlayer");
		magija.MusicPlayer.AddComponent<AudioSource> ().clip = new AudioClip { name = "Lava Run - Magija" };
		magija.MusicPlayer.AddComponent<BackgroundAudioComponent> ();

		var shop = new GameObject ("SongShopCanvas");
		var songs = new GameObject ("MusicControler").AddComponent<MusicControler> ();
		songs.Songs = new[] { new AudioClip (), new AudioClip { name = "Night Drive - The Lanes" } };
		songs.SongsFromLinks = new[] { new AudioClip { name = "Bonus Track" } };
		songs.SongButton = Child ("SongButton", prefabs);
		songs.SongButton.AddComponent<Button> ();
		var song = songs.SongButton.AddComponent<ButtonScript> ();
		song.SongText = Label ("SongText", songs.SongButton);
		song.ArtistText = Label ("ArtistText", songs.SongButton);
		song.counterText = Label ("counterText", songs.SongButton);
		song.logoimage = Child ("Logo", songs.SongButton).AddComponent<Image> ();
		song.LockUnlockImage = Child ("Lock", songs.SongButton);
		song.LockUnlockImage.AddComponent<Image> ();
		song.LockedColor = Color.white;
		songs.Content = Child ("Content", shop);
		songs.MusicPlayer = magija.MusicPlayer;
		songs.SongShopCanvas = shop;
		songs.MainCamera = camera;
		songs.PickASongButton = new GameObject ("PickASongButton");
		songs.PickASongButton.AddComponent<Button> ();

		magija.MessageBoard = new GameObject ("MessageBoard");
		// The exit button is a child of the board, so hiding the board hides the button too
		// through activeInHierarchy.
		magija.IsejimoMyg = Child ("IsejimoMyg", magija.MessageBoard);
		magija.IsejimoMyg.AddComponent<Button> ();
		magija.UIdead = new GameObject ("UIdead");
		magija.deathtext = Label ("deathtext", magija.UIdead);
		magija.deathcbesttext = Label ("deathcbesttext", magija.UIdead);
		magija.zaidimometui = new GameObject ("zaidimometui");
		magija.kieklavos = Label ("kieklavos", magija.zaidimometui);
	}

	/// <summary>A tile: its button, the point that must not pass unpressed, the sprite and the
	/// long tile's fill, which starts low enough that a short hold scores 1.</summary>
	static GameObject Tile (GameObject parent, bool isLong) {
		var tile = Child ("lava", parent);
		// A long tile is 379.73 canvas units high, about 2.77 short tiles of 137.26.
		tile.GetComponent<RectTransform> ().sizeDelta = new Vector2 (136, isLong ? 379.73f : 137.26f);
		tile.AddComponent<Image> ();
		tile.AddComponent<Button> ();
		tile.AddComponent<Animator> ();
		var burtai = tile.AddComponent<Magijosburtai> ();
		burtai.isThisAlongTile = isLong;
		burtai.ColorForLongTile = new Color (0.2f, 0.6f, 1);
		burtai.taskaskurmire = Child ("taskaskurmire", tile);
		burtai.ButtonSprite = Child ("ButtonSprite", tile);
		burtai.ButtonSprite.AddComponent<Image> ();
		burtai.ButtonSprite.AddComponent<Animator> ();
		burtai.LongTileAnimation = Child ("LongTileAnimation", tile);
		// The animation starts 300 units below the tile's centre and hidden, and Game.Waits treats
		// a long tile as waiting while it stays hidden.
		burtai.LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -300);
		burtai.LongTileAnimation.SetActive (false);
		return tile;
	}

	static GameObject Child (string name, GameObject parent) {
		var child = new GameObject (name);
		// Passing false keeps the new child's zero local position, so it sits at its parent's
		// origin.
		child.transform.SetParent (parent.transform, false);
		return child;
	}

	static Text Label (string name, GameObject parent) {
		return Child (name, parent).AddComponent<Text> ();
	}
}
