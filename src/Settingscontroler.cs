/*
 * Builds one link button per entry in StringsForLinks, each opening the entry at the same index in
 * Urls, so Urls must be at least as long. Buttons are stacked 60 units apart in Content. The
 * canvas is shown and hidden through Canvas.enabled. Start is public so Magija.LoadSettings can
 * run it again after changing Urls[0].
 */
using UnityEngine;

public class Settingscontroler : MonoBehaviour {
	public string[] StringsForLinks;
	public string[] Urls;
	int songsNumber;
	public GameObject SongButton;
	public GameObject Content;
	RectTransform StartingPos;
	float startingYposition = -90;
	public GameObject SongShopCanvas;

	public void OpenSetting () {
		SongShopCanvas.GetComponent<Canvas> ().enabled = true;
	}
	public void CloseSetting () {
		SongShopCanvas.GetComponent<Canvas> ().enabled = false;
	}
	public void Start () {
		// Reset so a repeated call places rows from the top again: -90, -150 and so on.
		startingYposition = -90;
		SongShopCanvas.GetComponent<Canvas> ().enabled = false;
		StartingPos = SongButton.GetComponent<RectTransform> ();
		for (int i = 0; i < StringsForLinks.Length; i++) {
			CreateButton (i);
		}
	}


	void CreateButton (int i) {
		GameObject linkbutton = Instantiate (SongButton);
		linkbutton.transform.parent = Content.transform;
		linkbutton.GetComponent<RectTransform> ().anchoredPosition = StartingPos.anchoredPosition;
		linkbutton.GetComponent<RectTransform> ().localScale = StartingPos.localScale;
		linkbutton.GetComponent<RectTransform> ().anchoredPosition = new Vector2(linkbutton.GetComponent<RectTransform> ().anchoredPosition.x, startingYposition);
		// The index i is shared by both arrays.
		linkbutton.GetComponent<ButtonsSettingScript> ().url = Urls[i];
		linkbutton.GetComponent<ButtonsSettingScript> ().Text.text = StringsForLinks [i];
		startingYposition -= 60;
		Content.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Content.GetComponent<RectTransform> ().sizeDelta.x, Content.GetComponent<RectTransform> ().sizeDelta.y + 60);
	}


	// Update is called once per frame
	void Update () {

	}
}
