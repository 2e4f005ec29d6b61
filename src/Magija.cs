/*
 * Drives an endless tap run: spawns tile prefabs under the UI canvas in random lanes, moves this
 * object upward at a speed that rises every 3 seconds, and shows the death screen, best score and
 * replay with an occasional video ad. Other scripts reach it through GameObject.Find("Main
 * Camera") and through static fields: arjaulava (run started), arjaulavabaiges (run lost) and
 * lavosvnt (score). Start first loads settings from PlayerPrefs, then asks RemoteSettings for
 * fresh values. HandleRemoteUpdate writes those values back to PlayerPrefs and reloads them, so
 * the next scene load also sees them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Magija : MonoBehaviour {
	/// <summary>
	/// Anchored y of the most recently placed tile; each new tile is placed above it.
	/// </summary>
	float lavapoz = -192.96f;
	public float startmusicat = 0f;
	public bool LongTilesMode = true;
	public bool ReverseMode = false;
	public bool MultipleSongsMode = false;
	public GameObject lava;
	public GameObject lavalong;
	public float[] kurlavaperx;
	public GameObject UI;
	public static bool arjaulava = false;
	public static bool arjaulavabaiges = false;
	public static float adsvar = 1;
	public Text kieklavos;
	public static int lavosvnt;
	/// <summary>
	/// Starts at 1, so the first tile can never be placed in lane 1.
	/// </summary>
	int lane = 1;
	int kurlastlavapos;
	public GameObject textaskurprdz;
	float randomForTile;
	public Text deathtext;
	public Text deathcbesttext;
	bool deadSoundPlayed;
	bool runStarted;
	public GameObject UIdead;
	public GameObject zaidimometui;
	public AudioClip deadsound;
	public GameObject MusicPlayer;
	float lavayasis = 0f;
	public GameObject MessageBoard;
	public GameObject IsejimoMyg;
	public float lavaosgreitis = 7.2f;
	float lavaosgreitisInc = 0.4f;
	float lavaosgreitisMax = 15f;
	public static bool AdOn { get; private set; }
	public static int AdInt { get; private set; }
	public static bool UpdOn { get; private set; }
	public static bool UpdOpt { get; private set; }
	public static string UpdSource { get; private set; }
	public static string PrivacyPolicyUrl { get; private set; }
	public static int LckInt { get; private set; }
	public static bool MultipleSongsModeOn { get; private set; }

	/// <summary>
	/// Rerolls until the lane differs from the previous one; Range(0, 4) with ints yields 0..3, so
	/// kurlavaperx needs four entries. Example: previous lane 2 leaves 0, 1 or 3.
	/// </summary>
	void CreateTheTiles () {
		kurlastlavapos = lane;
		while (lane == kurlastlavapos) {
			lane = UnityEngine.Random.Range (0, 4);
		}		
		// The int overload returns 0..99, so values up to 8 give a long tile 9 times in 100.
		randomForTile = UnityEngine.Random.Range (0, 100);
		if (LongTilesMode == false) {
			// 99 always falls into the short-tile branch.
			randomForTile = 99;
		}
		if (randomForTile <= 8) {
			// A long tile adds 259.968 before placement and 120.984 after, 380.952 in all, against
			// 137.26 for a short tile.
			lavapoz += 132.984f;
			lavapoz += 126.984f;
			GameObject tile = Instantiate (lavalong);
			tile.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (kurlavaperx [lane], lavapoz, transform.position.z);
			// Passing false keeps the anchoredPosition just set, relative to the UI canvas.
			tile.transform.SetParent (UI.transform, false);
			lavapoz += 120.984f;
		} else {
			lavapoz += 137.26f;
			GameObject tile = Instantiate (lava);
			tile.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (kurlavaperx [lane], lavapoz, transform.position.z);
			tile.transform.SetParent (UI.transform, false);
		}
	}

	public void Activatecanvas () {		 	
		UIdead.SetActive (true);
	}

    /// <summary>
    /// Opens the update address and shows IsejimoMyg again, which Start hides when UpdOpt is false.
    /// </summary>
    public void MessageButtonAction()
    {
		Application.OpenURL(UpdSource);
		IsejimoMyg.SetActive (true);
	}
	public void MessageCanvasExit () {
		MessageBoard.SetActive (false);
	}
	/// <summary>
	/// Called every 3 seconds once play starts; speed may overshoot the max by one increment before
	/// clamping, e.g. 14.8 + 0.4 = 15.2, then set to 15, where it stays.
	/// </summary>
	void bangosgr () {
		if (lavaosgreitis >= lavaosgreitisMax) {
			lavaosgreitis = lavaosgreitisMax;
		} else {
			lavaosgreitis += lavaosgreitisInc;
		}
	}



	// Use this for initialization
	void Start () {

		LoadSettings ();

		// The handler is attached before ForceUpdate so it receives the fetch result.
		RemoteSettings.Updated += HandleRemoteUpdate;
		RemoteSettings.ForceUpdate ();

		// Music starts silent; Update fades it in once the run begins.
		MusicPlayer.GetComponent<AudioSource> ().volume = 0;
		if (ReverseMode == true) {
			// Translate uses local space by default, so after this 180° roll the negated speed in
			// Update still moves the object up in world space.
			this.transform.rotation = Quaternion.Euler(0f,0f, 180f);
		}
		if (UpdOn) {
			MessageBoard.SetActive (true);
			if (!UpdOpt) {
				IsejimoMyg.SetActive (false);
			}
		} else {
			MessageBoard.SetActive (false);
		}
		AdsManager.Instance.Initialize (AdsProvider.UnityAds);

		// These statics survive the scene reload done by StartOver, so each run resets them here.
		arjaulava = false;
		UIdead.SetActive (false);
		lavosvnt = 0;
		arjaulavabaiges = false;
		// Runs for i = 1..5, prefilling five tiles.
		for (int i = 1; i < 6; i++) {
			CreateTheTiles ();
		}
	}
	// A scene reload destroys this object; its handler goes with it.
	void OnDestroy () {
		RemoteSettings.Updated -= HandleRemoteUpdate;
	}
	/// <summary>
	/// adsvar is static, so it counts replays across reloads. With AdInt 2 it goes 1→2 (ad, reset
	/// to 0), 0→1 (no ad), 1→2 (ad). If no ad is ready, it keeps rising until one is.
	/// </summary>
	public void StartOver () {
		SceneManager.LoadScene (0);
		adsvar++;
		if (adsvar >= AdInt) {
			if (AdsManager.Instance.IsVideoAdReady () && AdOn) {
				AdsManager.Instance.ShowVideoAd ();
				adsvar = 0;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		kieklavos.text = "" + lavosvnt;
		// Runs every frame after death; deadSoundPlayed guards the sound so it plays once, but
		// Invoke is requested again each frame.
		if (arjaulavabaiges == true) {
			UI.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			Invoke ("Activatecanvas", 1f);
			zaidimometui.SetActive (false);
			if (deadSoundPlayed == false) {
				deadSoundPlayed = true;
				MusicPlayer.GetComponent<AudioSource> ().Stop ();
				GetComponent<AudioSource> ().PlayOneShot (deadsound);
			}
			deathtext.text = "" + lavosvnt;
			if (lavosvnt > PlayerPrefs.GetInt ("best")) {
				PlayerPrefs.SetInt ("best", lavosvnt);
			}
			deathcbesttext.text = "" + PlayerPrefs.GetInt ("best");
		}
		// Each time the camera rises another 2.45 world units, one more tile is spawned, so
		// spawning keeps pace with movement.
		if (Camera.main.transform.position.y > lavayasis)  {
			lavayasis += 2.45f;
			CreateTheTiles ();
		}
		if (arjaulava == true) {
			// The 0.04 step is applied per frame, so how fast the music fades in depends on the
			// frame rate.
			MusicPlayer.GetComponent<AudioSource> ().volume = Mathf.Lerp (MusicPlayer.GetComponent<AudioSource> ().volume, 1, 0.04f);
			// runStarted makes the speed timer and music start happen only on the first frame after
			// the first tap.
			if (runStarted == false) {
				runStarted = true;
				// A zero delay applies the first speed increase at once.
				InvokeRepeating ("bangosgr", 0f, 3f);
				MusicPlayer.GetComponent<AudioSource> ().time = startmusicat;
				MusicPlayer.GetComponent<AudioSource> ().Play ();
			}
		}
		// Movement stops as soon as the run is lost.
		if (arjaulava == true && arjaulavabaiges == false) {
			if (ReverseMode == true) {
				transform.Translate (Vector3.up * -lavaosgreitis * Time.deltaTime);
			} else {
				transform.Translate (Vector3.up * lavaosgreitis * Time.deltaTime);
			}
			textaskurprdz.SetActive (false);
		}

	}
	public void OpenSongs () {
		// With the tracker reset to 0, MusicControler.Start shows the song canvas again after the
		// next reload.
		MusicControler.SongCanvasTracker = 0;
	}
	 void LoadSettings () {
		// GetInt without a default returns 0, so these flags are false until a remote update has
		// stored them.
		AdOn = PlayerPrefs.GetInt ("AdOn") == 1;
		AdInt = PlayerPrefs.GetInt ("AdInt", AdInt);
		UpdOn = PlayerPrefs.GetInt ("UpdOn") == 1;
		UpdOpt = PlayerPrefs.GetInt ("UpdOpt") == 1;
		UpdSource = String.IsNullOrEmpty (PlayerPrefs.GetString ("UpdSource")) ? "https://play.google.com" : PlayerPrefs.GetString ("UpdSource");
		// When a key is absent, the current value, the field initializer, is kept.
		lavaosgreitis = PlayerPrefs.GetFloat ("SpeedIni", lavaosgreitis);
		lavaosgreitisInc = PlayerPrefs.GetFloat ("SpeedInc", lavaosgreitisInc);
		lavaosgreitisMax = PlayerPrefs.GetFloat ("SpeedMax", lavaosgreitisMax);
		PrivacyPolicyUrl = String.IsNullOrEmpty (PlayerPrefs.GetString ("PrivacyPolicyUrl")) ? "https://unity3d.com/legal/privacy-policy" : PlayerPrefs.GetString ("PrivacyPolicyUrl");
		LckInt = PlayerPrefs.GetInt ("LckInt", LckInt);
		MultipleSongsModeOn = PlayerPrefs.GetInt ("MultipleSongsModeOn") == 1;
		MultipleSongsMode = MultipleSongsModeOn;
		// Puts the privacy address into the first link, then calls Start directly so the link
		// buttons are rebuilt with it. This needs an object named TheSettingsCanvas and a
		// non-empty Urls array.
		GameObject.Find ("TheSettingsCanvas").GetComponent<Settingscontroler> ().Urls[0] = PrivacyPolicyUrl;
		GameObject.Find ("TheSettingsCanvas").GetComponent<Settingscontroler> ().Start ();
	}

	/// <summary>
	/// If this arrives mid-run, lavaosgreitis is reset to SpeedIni. Note that the remote default
	/// for MultipleSongsModeOn is true, while a missing PlayerPrefs key reads as false.
	/// </summary>
	void HandleRemoteUpdate () {
		AdOn = RemoteSettings.GetBool ("AdOn", false);
		AdInt = RemoteSettings.GetInt ("AdInt", 2);
		UpdOn = RemoteSettings.GetBool ("UpdOn", false);
		UpdOpt = RemoteSettings.GetBool ("UpdOpt", false);
		UpdSource = RemoteSettings.GetString ("UpdSource", "https://play.google.com");
		lavaosgreitis = RemoteSettings.GetFloat ("SpeedIni", 7.2f);
		lavaosgreitisInc = RemoteSettings.GetFloat ("SpeedInc", 0.4f);
		lavaosgreitisMax = RemoteSettings.GetFloat ("SpeedMax", 15f);
		PrivacyPolicyUrl = RemoteSettings.GetString ("PrivacyPolicyUrl", "https://unity3d.com/legal/privacy-policy");
		LckInt = RemoteSettings.GetInt ("LckInt", 1);
		MultipleSongsModeOn = RemoteSettings.GetBool ("MultipleSongsModeOn", true);

		PlayerPrefs.SetInt ("AdOn", AdOn ? 1 : 0);
		PlayerPrefs.SetInt ("AdInt", AdInt);
		PlayerPrefs.SetInt ("UpdOn", UpdOn ? 1 : 0);
		PlayerPrefs.SetInt ("UpdOpt", UpdOpt ? 1 : 0);
		PlayerPrefs.SetString ("UpdSource", UpdSource);
		PlayerPrefs.SetFloat ("SpeedIni", lavaosgreitis);
		PlayerPrefs.SetFloat ("SpeedInc", lavaosgreitisInc);
		PlayerPrefs.SetFloat ("SpeedMax", lavaosgreitisMax);
		PlayerPrefs.SetString ("PrivacyPolicyUrl", PrivacyPolicyUrl);
		PlayerPrefs.SetInt ("LckInt", LckInt);
		PlayerPrefs.SetInt ("MultipleSongsModeOn", MultipleSongsModeOn ? 1 : 0);

		Debug.Log ("AdOn: " + AdOn + " | AdInt: " + AdInt + " | SpeedIni: " + lavaosgreitis + " | SpeedInc: " + lavaosgreitisInc + " | SpeedMax: " + lavaosgreitisMax + " | UpdOn: " + UpdOn + " | UpdOpt: " + UpdOpt + " | MultipleSongsModeOn: " + MultipleSongsModeOn + " | LckInt: " + LckInt);

		
		// Reads back the values just stored, which also updates MultipleSongsMode and the settings
		// links.
		LoadSettings ();
	}


}
