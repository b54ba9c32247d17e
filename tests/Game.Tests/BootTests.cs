/*
 * Boots with saved prefs and checks the high score, the music track option 3 picks and starts, the
 * steering sensitivity option 4 sets (6), and the crazy-mode demo scene.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void Boot_reads_saved_options_starts_music_and_opens_demo_in_crazy_mode()
	{
		PlayerPrefs.SetInt("High Score", 1234);
		PlayerPrefs.SetInt("opt_music", 3);
		PlayerPrefs.SetInt("opt_sound", 2);
		PlayerPrefs.SetInt("opt_sensitivity", 4);
		Boot();
		Assert.Equal(1234, GameManager.highscore);
		Assert.Equal("Track3", GameManager.instance.audioclip.audio.clip.name);
		Assert.True(GameManager.instance.audioclip.audio.isPlaying);
		Assert.Equal(6f, GameManager.turnSense);
		Assert.Equal("crazy", GameManager.gameMode);
		Assert.Equal("_Demo", Application.loadedLevelName);
	}
}
