/*
 * Handles one tile on the canvas. A tap on a short tile calls disablebutton, which scores 1 and,
 * for a tile with lavaid above 0, starts the run. A long tile is held between StartLongTile and
 * EndLongTile: meanwhile it stretches, and a fill bar climbs at the current run speed. On release
 * it scores 1 to 3 depending on how high the fill got. Any unused tile that falls more than 5
 * units below the camera ends the run through Magija.arjaulavabaiges.
 */
using UnityEngine;
using UnityEngine.UI;

public class Magijosburtai : MonoBehaviour {
	bool endedTheRun;
	bool scored;
	public bool isThisAlongTile = false;
	public GameObject taskaskurmire;
	public int lavaid = 0;
	bool arlavanaudojama = false;
	bool canMoveLongTile;
	public GameObject LongTileAnimation;
	float LongTileAnimationSpeed = 1f;
	bool canCalculateScore;
	public GameObject ButtonSprite;
	public Color ColorForLongTile;
	int onetimeforlongtile = 0;

	// Update is called once per frame
	void Update () {
		// EndLongTile sets onetimeforlongtile to 1, so a released long tile cannot resume its
		// hold.
		if (canMoveLongTile == true && onetimeforlongtile == 0) {
			ButtonSprite.GetComponent<Image> ().color = Color.Lerp (ButtonSprite.GetComponent<Image> ().color, ColorForLongTile, 0.05f);
			canCalculateScore = true;
			GetComponent<RectTransform> ().sizeDelta = new Vector2 (GetComponent<RectTransform> ().sizeDelta.x, 379.73f);
			GetComponent<RectTransform> ().anchoredPosition = new Vector2 (GetComponent<RectTransform> ().anchoredPosition.x, 0);
			LongTileAnimation.SetActive (true);
			arlavanaudojama = true;
			// The fill climbs at the same speed the camera object moves.
			LongTileAnimationSpeed = GameObject.Find ("Main Camera").GetComponent<Magija> ().lavaosgreitis;
			// Below -40.7 the fill climbs steadily; once past it, it eases toward 19.221 at 40% of
			// the gap per frame.
			if (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.y > -40.7f) {
				LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition, new Vector2 (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.x, 19.221f), 0.4f);
			} else {
				LongTileAnimation.GetComponent<RectTransform> ().Translate (Vector3.up * Time.deltaTime * LongTileAnimationSpeed);
			}
		}
		// canCalculateScore was set during the hold, so this scores exactly once, on the frame
		// after release.
		if (canMoveLongTile == false && canCalculateScore == true) {
			canCalculateScore = false;
			// Bands: below -260 scores 1, from -260 to -40.7 scores 2, above that scores 3.
			// Example: released at y = -100, it scores 2.
			if (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.y < -260f) {
				Magija.lavosvnt += 1;
			} else if (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.y >= -260f && LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.y <= -40.7f) {
				Magija.lavosvnt += 2;
			} else if (LongTileAnimation.GetComponent<RectTransform> ().anchoredPosition.y > -40.7f) {
				Magija.lavosvnt += 3;
			}
			if (GameObject.Find ("TextInGame") != null) {
				GameObject.Find ("TextInGame").GetComponent<Animator> ().SetTrigger ("AnimateTheScore");
			}
		}
		if (Magija.arjaulava == true) {
			GetComponent<Image> ().raycastTarget = true;
		} else {
			// Before the run starts, tiles with lavaid 0 ignore taps, so only a tile with another
			// id can be the first one tapped.
			if (lavaid == 0) {
				GetComponent<Image> ().raycastTarget = false;
			}
		}

		if (arlavanaudojama == false) {
			// An untouched tile more than 5 units below the camera ends the run; endedTheRun makes
			// this fire once.
			if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 5 && endedTheRun == false) {
				Magija.arjaulavabaiges = true;
				if (isThisAlongTile) {
					ButtonSprite.GetComponent<Animator> ().enabled = true;
					ButtonSprite.GetComponent<Animator> ().SetTrigger ("Pressed");
				} else {
					GetComponent<Animator> ().SetTrigger ("Pressed");
				}
				endedTheRun = true;
			}
		}
		// Fifteen units below the camera, the tile's ButtonSprite is removed.
		if (taskaskurmire.transform.position.y < Camera.main.transform.position.y - 15) {
			Destroy (ButtonSprite.gameObject);
		}
	}

	public void StartLongTile () {
		canMoveLongTile = true;
	}
	public void EndLongTile () {
		canMoveLongTile = false;
		onetimeforlongtile = 1;
	}

	/// <summary>
	/// scored ensures a tile scores at most once even if the handler is called again.
	/// </summary>
	public void disablebutton() {
		if (scored == false) {
			if (lavaid > 0) {	
				Magija.arjaulava = true;
			}
			Magija.lavosvnt += 1;
			GameObject.Find ("TextInGame").GetComponent<Animator> ().SetTrigger ("AnimateTheScore");
			scored = true;
		}
		// These run even on repeat calls. Setting arlavanaudojama stops the miss check above.
		GetComponent<Button> ().interactable = false;
		arlavanaudojama = true;
	}

	// Use this for initialization
	void Start () {

	}
}
