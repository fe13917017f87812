/*
 * Tests the scenes before play: the tap from the first scene to the main menu, Escape, the sound
 * switch and level select. Each test checks host.scene, the PlayerPrefs keys sound, PlayedLevels
 * and Ducklevel, the opened URLs printed to output, and the AudioSources the host lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Picks the first of the host's AudioSources whose object has this name.
	/// </summary>
	AudioSource Source(string name) => host.sources.First(s => s.name == name);

	[Fact]
	public void MainMenuSlidesInAndLeadsOn() {
		Run("tap 640 420", "wait 0.1");
		Assert.Equal("MainMenu", host.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		// The 4 s wait lets the menu slide in before its buttons are tapped.
		Run("wait 4");
		Tap("rate");
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.jungle.birds.sniper.hunting", output.ToString());
		Assert.Contains("btnsound", Source("Menu").oneShots);
		Tap("more");
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
		Tap("play");
		Assert.Equal("Levels", host.scene);
	}

	[Fact]
	public void EscapeQuits() {
		Run("key Escape", "wait 0.02");
		Assert.True(host.quit);
	}

	[Fact]
	public void SoundButtonSwitchesMusicAndButtonSound() {
		Run("wait 4");
		Assert.True(Source("bgmusic").isPlaying);
		// Tapping soundon stores 2 and stops the music, so the rate tap after it plays no button
		// sound.
		Tap("soundon");
		Run("wait 0.02");
		Assert.Equal(2, PlayerPrefs.GetInt("sound"));
		Assert.False(Source("bgmusic").isPlaying);
		Tap("rate");
		Assert.Empty(Source("Menu").oneShots);
		Tap("soundoff");
		Run("wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(Source("bgmusic").isPlaying);
	}

	[Fact]
	public void LevelSelectOpensOnlyPlayedLevels() {
		host.Load("Levels");
		Run("wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayedLevels"));
		// With PlayedLevels at 1, only level1 is open, followed by nine locked buttons and back.
		// Tapping a locked button leaves Ducklevel at 0.
		Assert.Equal(new[] { "level1" }.Concat(Enumerable.Repeat("locked", 9)).Append("back"), Buttons());
		Tap("locked");
		Assert.Equal("Levels", host.scene);
		Assert.Equal(0, PlayerPrefs.GetInt("Ducklevel"));
		Tap("level1");
		Assert.Equal("GamePlay", host.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("Ducklevel"));
		host.Load("Levels");
		Run("wait 0.02");
		Tap("back");
		Assert.Equal("MainMenu", host.scene);
	}
}
