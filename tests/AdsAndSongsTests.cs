/*
 * Checks when ads appear, how song locks count down and unlock, and which song plays. Game tests
 * start with key=value settings, run typed commands and read Game.Screen's text, while the ad
 * tests call the ad classes directly. Because the Advertisements stub reports every ad as watched,
 * reflection is used to feed a skipped result in and to move AdsController's start time back
 * instead of waiting.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsAndSongsTests {
	const string AdShown = "shown to the end";

	[Theory]
	[InlineData (true, 2)]
	[InlineData (false, 0)]
	public void RestartShowsAnAdEachTimeTheCountReachesAdInt (bool adOn, int ads) {
		Play.Start ("AdOn=" + adOn, "AdInt=2");
		Play.Do ("wait 0");
		// Three restarts with AdInt=2 must show two ads when ads are on and none when they are
		// off.
		Assert.Equal (ads, Regex.Matches (Play.Do ("restart", "restart", "restart"), AdShown).Count);
	}

	[Fact]
	public void TheSongListShowsFromTheNextLoadAndClosesOnAnUnlockedSong () {
		Play.Start ();
		Play.Do ("wait 0");
		Assert.Contains ("no pick-a-song button", Play.Do ("songs"));
		Play.Do ("restart");
		string screen = Game.Screen ();
		Assert.Contains ("song: Lava Run | Magija | unlocked", screen);
		Assert.Contains ("song: Night Drive | The Lanes | locked", screen);
		Assert.Contains ("song: Bonus Track |  | locked", screen);
		Play.Do ("pick 0");
		Assert.DoesNotContain ("song: ", Game.Screen ());
		Play.Do ("songs");
		Assert.Contains ("song: Lava Run", Game.Screen ());
	}

	[Fact]
	public void ALockedSongUnlocksAfterLckIntAdsAndALinkSongNeverPlays () {
		Play.Start ("AdOn=true", "LckInt=2");
		Play.Do ("wait 0", "restart");
		Assert.Contains (AdShown, Play.Do ("pick 1"));
		// With LckInt=2, one ad leaves the locked song's countdown at 1.
		Assert.Contains ("song: Night Drive | The Lanes | locked | countdown \"1\"", Game.Screen ());
		Play.Do ("pick 1", "pick 2", "pick 2");
		Assert.Contains ("song: Bonus Track |  | unlocked", Game.Screen ());
		// The playing song stays 1 after the link song unlocks, because a link song never plays.
		Assert.Equal (1, PlayerPrefs.GetInt ("SongPlayingId"));
		Assert.Equal ("Night Drive - The Lanes", Play.Magija.MusicPlayer.GetComponent<AudioSource> ().clip.name);
		Play.Do ("songs");
		Assert.Contains ("song: Night Drive | The Lanes | unlocked", Game.Screen ());
	}

	[Fact]
	public void WithAdsOffALockedSongDoesNothing () {
		Play.Start ("AdOn=false");
		Play.Do ("wait 0", "restart");
		Assert.DoesNotContain (AdShown, Play.Do ("pick 1"));
		Assert.Contains ("song: Night Drive | The Lanes | locked", Game.Screen ());
	}

	[Fact]
	public void AdsControllerShowsAnAdOnlyAfterThreeMinutesAndTwoGames () {
		AdsManager.Instance.Initialize (AdsProvider.UnityAds);
		AdsController ads = AdsController.Instance;
		int shown = 0;
		ads.Initialize ();
		// Neither of the next two shows may give an ad. The first has no game counted, and the
		// second follows a fresh Initialize and one game.
		MoveStartBack (ads, 4);
		ads.ShowVideoAdIfTimeToShow (() => shown++);
		ads.Initialize ();
		ads.IncreaseGamesCount ();
		ads.ShowVideoAdIfTimeToShow (() => shown++);
		Assert.Equal (0, shown);
		// Once 3.1 minutes have passed, one ad shows, and a further game straight after shows
		// none.
		MoveStartBack (ads, 3.1);
		ads.ShowVideoAdIfTimeToShow (() => shown++);
		Assert.Equal (1, shown);
		ads.IncreaseGamesCount ();
		ads.ShowVideoAdIfTimeToShow (() => shown++);
		Assert.Equal (1, shown);
	}

	static void MoveStartBack (AdsController ads, double minutes) {
		// FirstDateTime is private, so reflection moves it earlier by the given minutes, as if
		// that much time had passed.
		FieldInfo start = typeof (AdsController).GetField ("FirstDateTime", BindingFlags.Instance | BindingFlags.NonPublic);
		start.SetValue (ads, ((DateTime)start.GetValue (ads)).AddMinutes (-minutes));
	}

	[Fact]
	public void AViewsCallbackRunsOnceAndOnlyWhenTheViewFinished () {
		AdsManager.Instance.Initialize (AdsProvider.UnityAds);
		int runs = 0;
		AdsManager.Instance.ShowVideoAd (() => runs++);
		AdsManager.Instance.ShowVideoAd ();
		Assert.Equal (1, runs);
		var skipped = new UnityAds { FinalizeAd = () => runs++ };
		// The stub always reports Finished, so the skipped result is passed to the private handler
		// directly.
		typeof (UnityAds).GetMethod ("HandleShowResult", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (skipped, new object[] { ShowResult.Skipped });
		Assert.Equal (1, runs);
	}

	[Fact]
	public void ThePcBuildIsAlwaysReadyAndOnlyLogsAnAd () {
		// FinalizeAd throws, so the test also fails if showing an ad on the PC build runs the
		// callback.
		var pc = new PCBuild { FinalizeAd = () => throw new InvalidOperationException () };
		Assert.True (pc.IsVideoAdReady () && pc.IsRewardedVideoAdReady ());
		Assert.Equal ("There will be shown video ad", Play.Output (pc.ShowVideoAd).Trim ());
	}
}
