/*
 * Exercises a run of scene 0 end to end: each test calls Play.Start for a fresh scene with cleared
 * PlayerPrefs and Random seeded at 1, types commands such as tap, wait and hold through Play.Do,
 * and then checks the Magija component, the Magijosburtai tiles and statics such as
 * Magija.arjaulavabaiges and Magija.lavosvnt.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests {
	[Fact]
	public void TappingTheStartTileStartsTheRun () {
		Play.Start ();
		Magijosburtai[] tiles = Play.Tiles;
		// Before any tap there are six tiles. Sorted by height, only the lowest has lavaid 1 and
		// takes raycasts, so the first tap can only hit it.
		Assert.Equal (6, tiles.Length);
		Assert.Equal (1, tiles [0].lavaid);
		Assert.All (tiles.Skip (1), t => Assert.False (t.GetComponent<Image> ().raycastTarget));
		AudioSource music = Play.Magija.MusicPlayer.GetComponent<AudioSource> ();
		Assert.False (music.isPlaying);

		// Half a second after the start tap, the camera has risen past y 3, more tiles have
		// spawned and the music plays at between 0.5 and 0.99 volume.
		Play.Do ("tap", "wait 0.5");
		Assert.True (Play.CameraY > 3);
		Assert.True (Play.Tiles.Length > 6);
		Assert.True (music.isPlaying);
		Assert.InRange (music.volume, 0.5f, 0.99f);
	}

	[Fact]
	public void EachTappedTileAddsOneToTheScoreShown () {
		Play.Start ();
		Play.Do ("tap", "tap", "tap", "wait 0.1");
		Assert.Equal ("3", Play.Magija.kieklavos.text);
	}

	[Fact]
	public void ATilePassingUnpressedEndsTheRunAndShowsTheDeadScreenASecondLater () {
		Play.Start ();
		Play.Do ("tap");
		// Steps 0.02 s at a time until the static run-ended flag is set. The loop has no limit.
		while (!Magija.arjaulavabaiges) {
			Play.Do ("wait 0.02");
		}
		Assert.Contains ("the tap reaches no tile", Play.Do ("tap"));
		// Right after the run ends the dead screen is still hidden. Both texts read 1, since one
		// tap scored and Start cleared the stored best.
		Assert.False (Play.Magija.UIdead.activeSelf);
		Play.Do ("wait 1");
		Assert.True (Play.Magija.UIdead.activeSelf);
		Assert.Equal ("1", Play.Magija.deathtext.text);
		Assert.Equal ("1", Play.Magija.deathcbesttext.text);
	}

	[Fact]
	public void RestartLoadsAFreshRunAndKeepsTheBest () {
		Play.Start ();
		// Set after Start cleared PlayerPrefs. The stored 7 beats this run's score of 1, so it
		// must still show after restart.
		PlayerPrefs.SetInt ("best", 7);
		// Three seconds lets the tiles pass, so the run is over before the restart.
		Play.Do ("tap", "tap", "wait 3", "restart");
		Assert.Equal ("0", Play.Magija.kieklavos.text);
		Assert.False (Play.Magija.UIdead.activeSelf);
		Assert.Equal (1, Play.Tiles [0].lavaid);
		Play.Do ("tap", "wait 3");
		Assert.Equal ("1", Play.Magija.deathtext.text);
		Assert.Equal ("7", Play.Magija.deathcbesttext.text);
	}

	[Fact]
	public void InReverseModeTheViewIsTurnedAndTheRunGoesOnTheSame () {
		Play.Start (true);
		// Reverse mode turns the camera so that its up vector points down: y is -1.
		Assert.Equal (-1, (Camera.main.transform.rotation * Vector3.up).y);
		Play.Do ("tap", "wait 0.3", "tap", "wait 0.1");
		Assert.True (Play.CameraY > 2);
		Assert.Equal ("2", Play.Magija.kieklavos.text);
		Play.Do ("wait 3");
		Assert.True (Play.Magija.UIdead.activeSelf);
	}

	[Fact]
	public void TheMusicPlaysBackwardsAndForwardsAgain () {
		Play.Start ();
		AudioSource music = Play.Magija.MusicPlayer.GetComponent<AudioSource> ();
		Play.Do ("reverse");
		// A pitch of -1 plays the clip backwards.
		Assert.Equal (-1, music.pitch);
		Play.Do ("normal");
		Assert.Equal (1, music.pitch);
	}

	[Theory]
	[InlineData (0.05, 1)]
	[InlineData (0.3, 2)]
	[InlineData (1, 3)]
	public void ALongTileScoresByHowFarItsFillGot (float seconds, int score) {
		Play.Start ();
		// Long tiles are switched off, so the only long tile is the one placed here, in lane 0 at
		// y 120. The expected total is 1 for the start tap plus the hold's score: 0.05 s gives 2,
		// 0.3 s gives 3 and 1 s gives 4.
		Play.Magija.LongTilesMode = false;
		Play.Do ("tap");
		GameObject longTile = Object.Instantiate (Play.Magija.lavalong);
		longTile.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Play.Magija.kurlavaperx [0], 120);
		longTile.transform.SetParent (Play.Magija.UI.transform, false);
		Play.Do ("hold " + seconds.ToString (System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal (1 + score, Magija.lavosvnt);
	}

	[Fact]
	public void NoTwoTilesInARowShareALane () {
		Play.Start ();
		Play.KeepTapping (6);
		Assert.False (Magija.arjaulavabaiges);
		// A long tile's x is read from its parent. Each x is then compared with the one before it,
		// in the order FindObjectsOfType returns them.
		float[] lanes = Object.FindObjectsOfType<Magijosburtai> ().Select (t => (t.isThisAlongTile ? t.transform.parent : t.transform).localPosition.x).ToArray ();
		Assert.True (lanes.Length > 20);
		Assert.All (lanes.Skip (1).Zip (lanes), pair => Assert.NotEqual (pair.First, pair.Second));
	}

	[Fact]
	public void TheSpeedStepsUpEveryThreeSecondsAndStaysAtItsMaximum () {
		// The speed starts at 8 and the first tap makes it 9. It goes to 10 after three seconds,
		// then to the 9.5 maximum, and stays there.
		Play.Start ("SpeedIni=8", "SpeedInc=1", "SpeedMax=9.5");
		Play.Do ("wait 0.1", "tap");
		Assert.Equal (9, Play.Magija.lavaosgreitis);
		Play.KeepTapping (3);
		Assert.Equal (10, Play.Magija.lavaosgreitis);
		Play.KeepTapping (3);
		Assert.Equal (9.5f, Play.Magija.lavaosgreitis);
		Play.KeepTapping (3);
		Assert.Equal (9.5f, Play.Magija.lavaosgreitis);
	}
}
