/*
 * Checks music and sound handling. This covers the SoundManager's per-area tracks, named
 * "_Current_Music_" plus the track name, and their mixer groups. It also covers trigger-driven
 * fades, ball speeds driven by the spectrum, the pause menu with its sounds and controls, snapshot
 * switching, and animator-driven clips. Enter touches a trigger and leaves it before one step,
 * which serves triggers that act on entry and those that act on exit. The tests expect a track on
 * group j + 1 after loadMixer(j), with group 0 before any mixer is loaded.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class SoundTests : SceneTest
{
	static GameObject Player => Find("Player");
	static SoundManager Manager => Get<SoundManager>("SoundManager");
	static AudioSource Track(string music) => Get<AudioSource>("_Current_Music_" + music);
	/// <summary>
	/// Resources.Load caches each path, so every call here gives the same mixer and the same group
	/// objects, which Assert.Same relies on.
	/// </summary>
	static AudioMixerGroup[] Groups => ((AudioMixer)Resources.Load("Audio_Mixers/Music_Mixer")).FindMatchingGroups("Master");

	static void Enter(string trigger)
	{
		Host.Touch(Player, Find(trigger));
		Host.Part(Player, Find(trigger));
		Host.Step();
	}

	[Fact]
	public void IslandMusicIsMadeAtStartAndSetUpTheFrameAfter()
	{
		// The island track exists after the first frame. It is only parented, routed, given its
		// clip and started on the second.
		Host.Step();
		AudioSource island = Track("musicIsland");
		Assert.False(island.isPlaying);
		Host.Step();
		Assert.Equal(Find("SoundManager").transform, island.transform.parent);
		Assert.Same(Groups[0], island.outputAudioMixerGroup);
		Assert.Equal("Reditumtab1", island.clip.name);
		Assert.True(island.loop && island.isPlaying);
	}

	[Fact]
	public void TriggerMusicStartsItsTrackAndFadesOutTheOthers()
	{
		Host.Step(2);
		AudioSource island = Track("musicIsland");
		Enter("trigMusic2");
		Host.Step();
		Assert.True(Track("musicVillage").isPlaying);
		// After the two steps since entering, the volume is 1 − 0.3 × 0.04, and one step later it
		// is 1 − 0.3 × 0.06, so it falls by 0.3 × 0.02 a step.
		Assert.Equal(1f - 0.3f * 0.04f, island.volume, 4);
		GameObject village = Manager.musicElement;
		Enter("trigMusic2");
		// Re-entering the trigger of the music already playing keeps the same musicElement rather
		// than making a new one.
		Assert.Same(village, Manager.musicElement);
		Assert.Equal(1f - 0.3f * 0.06f, island.volume, 4);
		// The faded track is expected to be destroyed between 2 and 3.4 seconds later. == null is
		// the destroyed-object check the way Unity objects report it, while the variable still
		// holds the reference.
		Wait(2f);
		Assert.False(island == null);
		Wait(1.4f);
		Assert.Null(Find("_Current_Music_musicIsland"));
		Assert.True(island == null);
	}

	[Fact]
	public void LoadMixerAndKeyAGiveTheTrackTheGroupAfterTheMixer()
	{
		Host.Step(2);
		AudioSource island = Track("musicIsland");
		// loadMixer(j) moves the playing track to group j + 1 for every j from 0 to 11.
		for (int j = 0; j < 12; j++)
		{
			Manager.loadMixer(j);
			Assert.Same(Groups[j + 1], island.outputAudioMixerGroup);
		}
		Manager.loadMixer(0);
		// After loadMixer(0), pressing A is expected to pick a mixer from 1 to 11 and reroute the
		// playing track. A track started afterwards, village here, must join the same group.
		Host.Press(KeyCode.A);
		Host.Step();
		Assert.InRange(Manager.currMixer, 1, 11);
		Assert.Same(Groups[Manager.currMixer + 1], island.outputAudioMixerGroup);
		Enter("trigMusic2");
		Host.Step();
		Assert.Same(Groups[Manager.currMixer + 1], Track("musicVillage").outputAudioMixerGroup);
	}

	[Fact]
	public void LeavingTriggerMixerFadesTheDesertTrackAndSwitchesMixer()
	{
		Host.Step(2);
		Enter("trigMusic3");
		AudioSource desert = Track("musicDesertMountains");
		Collider2D trigger = Find("trigMixer").GetComponent<Collider2D>();
		TriggerMixer mixer = trigger.GetComponent<TriggerMixer>();
		// Passing trigMixer disables it and fades the desert track: 0.6 to 0.8 after a second,
		// then silent and stopped 2.5 seconds later on a random mixer from 1 to 11.
		Enter("trigMixer");
		Wait(1f);
		Assert.InRange(desert.volume, 0.6f, 0.8f);
		Assert.False(trigger.enabled);
		Wait(2.5f);
		Assert.True(desert.volume <= 0f);
		Assert.False(desert.isPlaying);
		Assert.InRange(mixer.randomMixer, 1, 11);
		Assert.Same(Groups[mixer.randomMixer + 1], desert.outputAudioMixerGroup);
		Assert.False(trigger.enabled);
		// Changing area through trigMusic0 destroys the desert track, restores musicVol to 1 and
		// re-enables trigMixer within 3.5 seconds.
		Enter("trigMusic0");
		Wait(3.5f);
		Assert.True(desert == null);
		Assert.Equal(1f, mixer.musicVol);
		Assert.True(trigger.enabled);
	}

	[Fact]
	public void BoatTrackSetsTheBallSpeedsFromItsSpectrum()
	{
		AudioClip clip = (AudioClip)Resources.Load("Sounds/Reditumboat");
		// The clip's samples are replaced before the track starts with a 0.5-amplitude sine of 300
		// cycles every 1024 samples. This single strong tone should push all three Ball animators
		// above speed 2.
		clip.samples = Enumerable.Range(0, 44100).Select(i => 0.5f * (float)Math.Sin(2 * Math.PI * 300 * i / 1024)).ToArray();
		Host.Step(2);
		Enter("trigMusic1");
		Host.Step();
		Animator[] balls = GameObject.FindGameObjectsWithTag("Ball").Select(b => b.GetComponent<Animator>()).ToArray();
		Assert.Equal(3, balls.Length);
		Assert.All(balls, b => Assert.True(b.speed > 2f));
		Track("musicBoat").Stop();
		// Once the track stops, the expected speed follows the key pressed that frame: 1 with no
		// key, 2 with KeypadPlus, 0 with KeypadMinus, and 1 again on the frame after.
		Host.Step();
		Assert.All(balls, b => Assert.Equal(1f, b.speed));
		Host.Press(KeyCode.KeypadPlus);
		Host.Step();
		Assert.All(balls, b => Assert.Equal(2f, b.speed));
		Host.Press(KeyCode.KeypadMinus);
		Host.Step();
		Assert.All(balls, b => Assert.Equal(0f, b.speed));
		Host.Step();
		Assert.All(balls, b => Assert.Equal(1f, b.speed));
	}

	[Fact]
	public void EscapeOpensThePauseMenuAndHidingItGivesControlsBack()
	{
		Config config = Get<Config>("Config");
		SnapshotSwitcher snaps = Get<SnapshotSwitcher>("SoundManager");
		PressStart();
		snaps.Unpaused();
		// Escape opens menuP, puts music on the paused snapshot, plays sonPopMenu once through
		// sonUI and takes controls. cacherMenuPause hides the menu and gives controls back at
		// once, without a step.
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.True(config.menuP.activeSelf);
		Assert.NotNull(Get<Player>("Player").sonMarche);
		Assert.Same(snaps.musicPaused, snaps.musicPaused.audioMixer.currentSnapshot);
		Assert.Equal(new[] { config.sonPopMenu }, config.sonUI.oneShots);
		Assert.Equal(-1, Config.controls);
		Find("Config").SendMessage("cacherMenuPause");
		Assert.False(config.menuP.activeSelf);
		Assert.Equal(0, Config.controls);
	}

	[Fact]
	public void PauseMenuOpensOnlyOutOfTheMenuStateAndPopsOnlyWithControls()
	{
		Config config = Get<Config>("Config");
		// Before start, Escape opens nothing. After start with controls disabled, it opens the
		// menu silently. Once controls are back, a further Escape with the menu open is expected
		// to play nothing either.
		Host.Step();
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.False(config.menuP.activeSelf);
		PressStart();
		Find("Config").SendMessage("disableControls");
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.True(config.menuP.activeSelf);
		Assert.Empty(config.sonUI.oneShots);
		Find("Config").SendMessage("enableControls");
		Assert.Equal(0, Config.controls);
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.Empty(config.sonUI.oneShots);
	}

	[Fact]
	public void MenuButtonsClickResetAndQuit()
	{
		Host.Step();
		GameObject config = Find("Config"), player = Player;
		config.SendMessage("sonClickUI");
		Assert.Equal(new[] { config.GetComponent<Config>().sonClicBtn }, config.GetComponent<AudioSource>().oneShots);
		// ResetGame is expected to destroy the player and make a new one at once, so the old
		// reference compares equal to null while Find returns the new object.
		config.SendMessage("ResetGame");
		Assert.True(player == null);
		Assert.NotNull(Find("Player"));
		Find("Config").SendMessage("ExitGame");
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void SnapshotSwitcherMovesMusicAndSoundTogether()
	{
		SnapshotSwitcher s = Get<SnapshotSwitcher>("SoundManager");
		AudioMixer music = s.musicPaused.audioMixer, sound = s.soundPaused.audioMixer;
		// After the first frame both mixers are on their paused snapshots. Unpaused and Paused
		// then switch music and sound together.
		Host.Step();
		Assert.Same(s.musicPaused, music.currentSnapshot);
		Assert.Same(s.soundPaused, sound.currentSnapshot);
		s.Unpaused();
		Assert.Same(s.musicUnpaused, music.currentSnapshot);
		Assert.Same(s.soundUnpaused, sound.currentSnapshot);
		s.Paused();
		Assert.Same(s.musicPaused, music.currentSnapshot);
		Assert.Same(s.soundPaused, sound.currentSnapshot);
	}

	[Fact]
	public void MixerSubscribeTestPushesPitchAndFlangeEveryFrame()
	{
		AudioMixer m = (AudioMixer)Resources.Load("Audio_Mixers/Music_Mixer_Test");
		float F(string name) { m.GetFloat(name, out float v); return v; }
		Host.Step();
		Assert.Equal(new[] { 1f, 0.45f, 0.55f, 1f, 0.1f },
			new[] { F("fxPitch"), F("fxDrymixFlange"), F("fxWetmixFlange"), F("fxDepthFlange"), F("fxRateFlange") });
		// KeypadPlus raises pitch from 1 to 1.1. After fxPitch is set to 5 directly, KeypadMinus
		// gives 1 and not 4.9, so the component keeps its own pitch and writes it to the mixer
		// every frame.
		Host.Press(KeyCode.KeypadPlus);
		Host.Step();
		Assert.Equal(1.1f, F("fxPitch"), 4);
		m.SetFloat("fxPitch", 5f);
		Host.Press(KeyCode.KeypadMinus);
		Host.Step();
		Assert.Equal(1f, F("fxPitch"), 4);
		// A draws every effect parameter within the ranges below, and E sets bypassEffects on
		// MixerTest_0 but not on MixerTest_1.
		Host.Press(KeyCode.A);
		Host.Step();
		Assert.InRange(F("fxPitch"), 0.9f, 1.1f);
		Assert.InRange(F("fxDrymixFlange"), 0f, 0.45f);
		Assert.InRange(F("fxWetmixFlange"), 0.55f, 1f);
		Assert.InRange(F("fxDepthFlange"), 0f, 0.1f);
		Assert.InRange(F("fxRateFlange"), 0f, 10f);
		Host.Press(KeyCode.E);
		Host.Step();
		Assert.True(Get<AudioSource>("MixerTest_0").bypassEffects);
		Assert.False(Get<AudioSource>("MixerTest_1").bypassEffects);
	}

	[Fact]
	public void AnimatorSoundsLoadTheNamedClipAndKeepItForOtherValues()
	{
		Host.Step();
		GameObject ostrich = Find("autruche");
		AnimatorSounds sounds = ostrich.GetComponent<AnimatorSounds>();
		// Each LoadClips message loads a clip only for values it knows. LoadClipsPlant 0 and
		// LoadClipsOstrich 3 leave the previous clip in place.
		ostrich.SendMessage("LoadClipsOstrich", 2);
		Assert.Equal("Ch_OstruchDrink", sounds.currentClip.name);
		ostrich.SendMessage("LoadClipsPlant", 0);
		Assert.Equal("Ch_OstruchDrink", sounds.currentClip.name);
		ostrich.SendMessage("LoadClipsPlant", 4);
		Assert.Equal("Env_Plant_Blossom_2", sounds.currentClip.name);
		ostrich.SendMessage("LoadClipsOstrich", 3);
		Assert.Equal("Env_Plant_Blossom_2", sounds.currentClip.name);
	}
}
