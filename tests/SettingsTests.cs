/*
 * Checks how operator settings flow. Play.Start writes key=value lines to a temporary file. A wait
 * 0 applies the fetched values and stores them in PlayerPrefs. A restart then loads a scene that
 * starts from the stored values. The tests also cover the update message board and the settings
 * links.
 */
using UnityEngine;
using Xunit;

public class SettingsTests {
	[Fact]
	public void RemoteSettingsAreFetchedStoredAndAppliedFromTheNextLoad () {
		Play.Start ("AdOn=true", "AdInt=4", "SpeedIni=9", "LckInt=3", "UpdOn=true", "MultipleSongsModeOn=false");
		// Before the first frame the speed is the default 7.2. After wait 0 the fetched 9 applies,
		// and SpeedMax, absent from the file, is stored as 15.
		Assert.Equal (7.2f, Play.Magija.lavaosgreitis);
		Play.Do ("wait 0");
		Assert.True (Magija.AdOn);
		Assert.Equal (4, Magija.AdInt);
		Assert.Equal (3, Magija.LckInt);
		Assert.Equal (9, Play.Magija.lavaosgreitis);
		Assert.Equal (15, PlayerPrefs.GetFloat ("SpeedMax"));
		// Hidden even though UpdOn is true: the message shows only from the next load.
		Assert.False (Play.Magija.MessageBoard.activeSelf);

		// With no file at all, the stored values apply at the next load, then every default.
		RemoteSettings.SettingsPath = null;
		Play.Do ("restart");
		Assert.Equal (9, Play.Magija.lavaosgreitis);
		Assert.Equal (4, Magija.AdInt);
		Assert.True (Play.Magija.MessageBoard.activeSelf);
		Assert.False (Play.Magija.MultipleSongsMode);
		// Only the loaded scene's Magija takes the update: the last scene's handler went with it.
		Assert.Single (Play.Do ("wait 0").Split ('\n'), line => line.StartsWith ("AdOn: "));
		// After that update, every value falls back to its default.
		Assert.Equal (7.2f, Play.Magija.lavaosgreitis);
		Assert.False (Magija.AdOn);
		Assert.Equal (2, Magija.AdInt);
		Assert.Equal (1, Magija.LckInt);
		Assert.True (Magija.MultipleSongsModeOn);
		Assert.Equal ("https://unity3d.com/legal/privacy-policy", Magija.PrivacyPolicyUrl);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void TheUpdateMessageShowsFromTheNextLoadAndIsForcedUnlessOptional (bool optional) {
		// The bool becomes True or False in the line.
		Play.Start ("UpdOn=true", "UpdOpt=" + optional, "UpdSource=https://example.org/update");
		Play.Do ("wait 0", "restart");
		Assert.True (Play.Magija.MessageBoard.activeSelf);
		// The second button shows only when the update is optional. After update it shows in both
		// cases.
		Assert.Equal (optional, Play.Magija.IsejimoMyg.activeSelf);
		Assert.Contains ("(opens https://example.org/update)", Play.Do ("update"));
		Assert.True (Play.Magija.IsejimoMyg.activeSelf);
		Play.Do ("dismiss");
		Assert.False (Play.Magija.MessageBoard.activeSelf);
	}

	[Fact]
	public void TheSettingsLinksOpenTheirAddresses () {
		Play.Start ("PrivacyPolicyUrl=https://example.org/privacy");
		Play.Do ("wait 0", "settings");
		// Carriage returns are stripped, so the line ends match on any platform.
		Assert.Contains ("link 0: Privacy policy\nlink 1: More games\n", Game.Screen ().Replace ("\r", ""));
		Assert.Contains ("(opens https://example.org/privacy)", Play.Do ("link 0"));
		Assert.Contains ("(opens https://play.google.com)", Play.Do ("link 1"));
		Play.Do ("close");
		// Once the panel is closed, its links are no longer reachable.
		Assert.Contains ("no such link", Play.Do ("link 0"));
	}
}
