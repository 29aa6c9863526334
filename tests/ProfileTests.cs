// Start-up and the saved profile, and the rules they rest on: PlayerDataFile's keys and first
// launch, GamePlaySounds taking the saved "sound off" at start, and GameEvents' registration and state.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	// What one run saves (a shield spent, sound off) is there at the next start, and the
	// first-launch grant of 5 keys and 10 shields is not given again. (237, 260) is the pause panel's SFX switch.
	[Fact]
	public void SavedProfileLastsIntoTheNextStart()
	{
		Play.Run first = Play.Example(null, [.. Play.Ride, "wait 1", "key Space", "wait 1", "key Escape", "wait 1", "tap 237 260", "wait 0.5"]);
		Assert.Equal("9", first.Saved("SHIELD_COUNT"));
		Assert.Equal("1", first.Saved("IS_SFX_OFF"));

		Play.Run second = Play.Example(File.ReadAllLines(Path.Combine(first.Folder, "playerprefs.txt")),
			"wait 12", "tap 240 400", "wait 10", "key Escape", "wait 1", "screen");
		Assert.Contains("button Pause_SFX_Off", second.Output);
		Assert.Equal("9", second.Saved("SHIELD_COUNT"));
		Assert.Equal("5", second.Saved("KEYS"));
	}

	// GamePlaySounds.Start applies the saved IsSFXOff: a process starts unmuted, and with sound off saved
	// the coin and power-up sounds stay silent; with sound on they play.
	[Fact]
	public void SavedSoundOffSilencesCoinAndPowerUpSoundsAtStart()
	{
		Play.Level();
		PlayerDataFile.IsSFXOff = true;
		GamePlaySounds.IsMute = false; // as in a new process
		EngineHost.Step();
		GamePlaySounds.playWithPitch("Coins", 1.1f);
		GamePlaySounds.play("PowerUps");
		Assert.False(GamePlaySounds.isPlaying("Coins"));
		Assert.False(GamePlaySounds.isPlaying("PowerUps"));

		Play.Level();
		PlayerDataFile.IsSFXOff = false;
		EngineHost.Step();
		GamePlaySounds.play("PowerUps");
		Assert.True(GamePlaySounds.isPlaying("PowerUps"));
	}

	// Each saved value's key is its enum name, so a profile keeps its meaning between versions; the high
	// score is stored only when higher; a video time is kept as text and reads back, or is MinValue unset.
	[Fact]
	public void ProfileKeysHighScoreAndVideoTimes()
	{
		Play.OwnProfile();
		foreach (PlayerDataFile.PlayerDataEnum key in Enum.GetValues(typeof(PlayerDataFile.PlayerDataEnum)))
		{
			Assert.Equal(key.ToString(), PlayerDataFile.KeyMap[key]);
		}

		Assert.Equal(DateTime.MinValue, PlayerDataFile.LastKeyVideoTime);
		DateTime seen = new DateTime(2024, 5, 6, 7, 8, 9);
		PlayerDataFile.LastKeyVideoTime = seen;
		PlayerDataFile.HighScore = 80;
		PlayerDataFile.HighScore = 50;

		// Read the file again.
		EngineHost.PrefsPath = EngineHost.PrefsPath;
		Assert.Equal(seen, PlayerDataFile.LastKeyVideoTime);
		Assert.Equal(80, PlayerDataFile.HighScore);
	}

	// Every listener of an event is called and the event becomes the state; an event nobody listens to
	// leaves the state; a removed listener is not called; removing one never added does nothing.
	[Fact]
	public void GameEventsCallListenersAndKeepTheState()
	{
		GameEvents.ResetEvents();
		int calls = 0;
		GameEvents.EventHandler one = delegate { calls += 1; };
		GameEvents.EventHandler ten = delegate { calls += 10; };
		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver, one);
		GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver, ten);
		GameEvents.TriggerEvent(GameEvents.eGameEvents.GameOver);
		Assert.Equal(11, calls);
		Assert.Equal(GameEvents.eGameEvents.GameOver, GameEvents.GetGameState());

		GameEvents.TriggerEvent(GameEvents.eGameEvents.GamePause);
		Assert.Equal(GameEvents.eGameEvents.GameOver, GameEvents.GetGameState());

		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameOver, ten);
		GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameMenu, one);
		GameEvents.TriggerEvent(GameEvents.eGameEvents.GameOver);
		Assert.Equal(12, calls);
		GameEvents.ResetEvents();
	}
}
