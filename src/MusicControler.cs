/*
 * Builds the song list when Magija.MultipleSongsMode is on. It makes one button per clip in Songs,
 * then one per clip in SongsFromLinks, stacked 80 units apart in Content, with ids continuing from
 * the first array into the second. The song canvas opens on the first load, and on later reloads
 * only if OpenSongs has reset SongCanvasTracker. Each frame, Update sets the player's clip from
 * the PlayerPrefs key SongPlayingId.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicControler : MonoBehaviour {
	public AudioClip[] Songs;
	public AudioClip[] SongsFromLinks;
	int songsNumber;
	int songsnumberFromPlay;
	public GameObject SongButton;
	public GameObject Content;
	RectTransform StartingPos;
	int idforthebuttons;
	float startingYposition = -90;
	public GameObject MusicPlayer;
	public GameObject SongShopCanvas;
	public static int SongCanvasTracker;
	public GameObject MainCamera;
	public GameObject PickASongButton;




	// Use this for initialization
	void Start () {
		// Entry 0 becomes the clip already set on the player, so Songs needs at least one element.
		Songs[0] = MusicPlayer.GetComponent<AudioSource> ().clip;
		if (MainCamera.GetComponent<Magija> ().MultipleSongsMode == true) {
			SongShopCanvas.SetActive (true);
			// The tracker is static and survives reloads, so the canvas opens automatically only
			// once.
			if (SongCanvasTracker == 1) {
				SongShopCanvas.SetActive (false);
			}
			SongCanvasTracker = 1;
			// The template's RectTransform supplies the x position and scale for each copy.
			StartingPos = SongButton.GetComponent<RectTransform> ();
			songsNumber = Songs.Length;
			for (int i = 0; i < songsNumber; i++) {
				// CreateButton reads this shared field as its index.
				idforthebuttons = i;
				CreateButton ();
			}
			songsnumberFromPlay = SongsFromLinks.Length;
			for (int i = 0; i < songsnumberFromPlay; i++) {
				idforthebuttons = i;
				CreateButtonFromLinks ();
			}
		} else {
			SongShopCanvas.SetActive (false);
			PickASongButton.SetActive (false);
		}
		

	}
	void CreateButton () {

		string songname = Songs [idforthebuttons].name;
		// Splits at the first " - ": "Song - Band" gives title "Song", artist "Band". If the
		// separator is not found, or sits at index 0, the whole name becomes the title and the
		// artist is empty.
		string songtitle = songname.IndexOf (" - ") <= 0 ? songname : songname.Substring (0, songname.IndexOf (" - ")).Trim ();
		string artist = songname.IndexOf (" - ") <= 0 ? string.Empty : songname.Substring (songname.IndexOf (" - ") + " - ".Length).Trim ();
		GameObject songbutton = Instantiate (SongButton);
		// Setting parent keeps world position, which is why the anchored position is set
		// afterwards.
		songbutton.transform.parent = Content.transform;

		songbutton.GetComponent<RectTransform> ().anchoredPosition = StartingPos.anchoredPosition;
		songbutton.GetComponent<RectTransform> ().localScale = StartingPos.localScale;
		// Rows fall at -90, -170, -250 and so on.
		songbutton.GetComponent<RectTransform> ().anchoredPosition = new Vector2(songbutton.GetComponent<RectTransform> ().anchoredPosition.x, startingYposition);
		songbutton.GetComponent<ButtonScript> ().id = idforthebuttons;
		songbutton.GetComponent<ButtonScript> ().SongText.text = songtitle;
		songbutton.GetComponent<ButtonScript> ().ArtistText.text = artist;
		startingYposition -= 80;
		// Content grows by 80 per row so the list stays scrollable.
		Content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Content.GetComponent<RectTransform> ().sizeDelta.x, Content.GetComponent<RectTransform> ().sizeDelta.y + 80);
	}
	void CreateButtonFromLinks () {

		string songname = SongsFromLinks [idforthebuttons].name;
		string songtitle = songname.IndexOf (" - ") <= 0 ? songname : songname.Substring (0, songname.IndexOf (" - ")).Trim ();
		string artist = songname.IndexOf (" - ") <= 0 ? string.Empty : songname.Substring (songname.IndexOf (" - ") + " - ".Length).Trim ();
		GameObject songbutton = Instantiate (SongButton);
		songbutton.transform.parent = Content.transform;
		songbutton.GetComponent<RectTransform> ().anchoredPosition = StartingPos.anchoredPosition;
		songbutton.GetComponent<RectTransform> ().localScale = StartingPos.localScale;
		songbutton.GetComponent<RectTransform> ().anchoredPosition = new Vector2(songbutton.GetComponent<RectTransform> ().anchoredPosition.x, startingYposition);
		// Link ids start after the local songs: with 3 Songs, the link buttons get ids 3, 4 and
		// up.
		songbutton.GetComponent<ButtonScript> ().id = idforthebuttons+Songs.Length;
		songbutton.GetComponent<ButtonScript> ().isthisFromLinkList = true;
		songbutton.GetComponent<ButtonScript> ().SongText.text = songtitle;
		songbutton.GetComponent<ButtonScript> ().ArtistText.text = artist;
		startingYposition -= 80;
		Content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Content.GetComponent<RectTransform> ().sizeDelta.x, Content.GetComponent<RectTransform> ().sizeDelta.y + 80);
	}

	// Update is called once per frame
	void Update () {
		if (MainCamera.GetComponent<Magija> ().MultipleSongsMode == true) {
		// The stored id defaults to 0, the clip captured in Start.
		MusicPlayer.GetComponent<AudioSource> ().clip = Songs [PlayerPrefs.GetInt ("SongPlayingId")];

		}
	}
}
