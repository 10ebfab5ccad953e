/*
 * Drives the scene's scripted events through the player's triggers. Each test first presses start,
 * then touches a trigger with the player and, for interactive triggers, touches its launcher with
 * the mouse cursor. It then steps or waits simulated seconds before checking animators, renderers,
 * sounds, the camera target, mixer snapshots and the shared Config.controls value. Stride measures
 * how far the player moves in one frame toward a cursor five units ahead, and the tests use it to
 * tell walking, boat and bird speeds apart.
 */
using System.Linq;
using DigitalRuby.SimpleLUT;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class EventTests : SceneTest
{
	/// <summary>
	/// Every test here starts after the start sequence, with controls expected on (0) unless an
	/// event takes them (-1).
	/// </summary>
	public EventTests() => PressStart();

	/// <summary>
	/// An interactive trigger needs two touches: the player entering it shows its launcher, and the
	/// cursor touching that launcher starts the event; a plain trigger needs only the first. The
	/// closing step lets the event's first frame run.
	/// </summary>
	static void Enter(int n)
	{
		GameObject trig = Find("trigEvent" + n);
		Host.Touch(Find("Player"), trig);
		Interactif i = trig.GetComponent<Interactif>();
		if (i != null) Host.Touch(Find("MouseCursor"), i.launcher);
		Host.Step();
	}

	static float Stride()
	{
		Transform p = Find("Player").transform;
		float x = p.position.x;
		// The cursor is put 5 units right of the player, so the x change over one frame is the
		// current movement speed, for example 0.06 on foot as the tests below expect.
		Find("MouseCursor").transform.position = p.position + new Vector3(5f, 0f, 0f);
		Host.Step();
		return p.position.x - x;
	}

	static void AssertAt(float x, float y)
	{
		Vector3 p = Find("Player").transform.position;
		Assert.Equal(x, p.x, 3);
		Assert.Equal(y, p.y, 3);
	}

	[Fact]
	public void EnteringAnInteractifShowsItsLauncherAndHaloUntilLeft()
	{
		GameObject player = Find("Player"), trig = Find("trigEvent4");
		GameObject launcher = trig.GetComponent<Interactif>().launcher;
		SpriteRenderer halo = Get<SpriteRenderer>("halo-player-interact");
		// Touch and Part act at once, without a step, so the launcher and halo are expected to
		// change immediately.
		Host.Touch(player, trig);
		Assert.True(launcher.activeSelf && halo.enabled);
		Host.Part(player, trig);
		Assert.False(launcher.activeSelf || halo.enabled);
	}

	[Fact]
	public void CursorOnALauncherLaunchesTheTriggerLastEntered()
	{
		Host.Touch(Find("Player"), Find("trigEvent0"));
		Host.Touch(Find("Player"), Find("trigEvent4"));
		// trigEvent4 was entered last, so touching trigEvent0's launcher is expected to start the
		// lever event of trigEvent4, and not event 0's dialogue portrait.
		Host.Touch(Find("MouseCursor"), Get<Interactif>("trigEvent0").launcher);
		Host.Step();
		Assert.True(Get<Animator>("levieranim").GetBool("go"));
		Assert.False(Get<Image>("PersoParle").enabled);
	}

	[Fact]
	public void DisabledInteractifDoesNothingUntilDialogueZeroEnablesIt()
	{
		GameObject player = Find("Player"), trig = Find("trigEvent1");
		GameObject launcher = trig.GetComponent<Interactif>().launcher;
		// trigEvent1 starts disabled, so entering it shows nothing. The Part makes the later Touch
		// a fresh entry, by which time event 0 (which shows cleanboat) has enabled it.
		Host.Touch(player, trig);
		Assert.False(launcher.activeSelf || Get<SpriteRenderer>("halo-player-interact").enabled);
		Host.Part(player, trig);
		Enter(0);
		Assert.True(Get<SpriteRenderer>("cleanboat").enabled);
		Host.Touch(player, trig);
		Assert.True(launcher.activeSelf);
	}

	[Fact]
	public void DialogueLocksControlsShowsPortraitsAndPlaysItsSoundsInTurn()
	{
		SnapshotSwitcher snaps = Get<SnapshotSwitcher>("SoundManager");
		AudioMixer mixer = snaps.musicPaused.audioMixer;
		snaps.Unpaused();
		// The click and five frames clear the start canvas, as StartTests checks, before event 5
		// runs.
		Host.Click(1280, 360);
		Host.Step(5);
		Enter(5);
		float x = Find("Player").transform.position.x;
		Image[] shown = new[] { "PersoParle", "PnjParle", "BulleParle", "BulleParle_bg" }.Select(Get<Image>).ToArray();
		Animator pnj = Get<Animator>("PnjParle"), bulle = Get<Animator>("BulleParle");
		Assert.Equal(-1, Config.controls);
		Assert.All(shown, i => Assert.True(i.enabled));
		Assert.Equal(5, pnj.GetInteger("EventN"));
		Assert.Equal(5, bulle.GetInteger("eventN"));
		// While the dialogue runs, the music mixer is expected on the paused snapshot even though
		// Unpaused was called first.
		Assert.Same(snaps.musicPaused, mixer.currentSnapshot);
		Assert.False(Get<AudioSource>("sonEvent5-1").isPlaying);
		// Each Wait(5) is five simulated seconds. After the first, the event's first sound plays
		// and the player has not moved. After the second, the first portrait has faded to alpha 0
		// and the bubble's eventN is back to -1. After the third, everything is restored and e5 is
		// done.
		Wait(5);
		Assert.True(Get<AudioSource>("sonEvent5-1").isPlaying);
		Assert.Equal(x, Find("Player").transform.position.x);
		Wait(5);
		Assert.Equal(0f, shown[0].fadeAlpha);
		Assert.Equal(-1, bulle.GetInteger("eventN"));
		Wait(5);
		Assert.Same(snaps.musicUnpaused, mixer.currentSnapshot);
		Assert.All(shown, i => Assert.False(i.enabled));
		Assert.Equal(0, Config.controls);
		Assert.True(Get<Event>("e5").done);
	}

	[Fact]
	public void BoatsBoardAtBoatSpeedAndLandOnFoot()
	{
		Player hero = Get<Player>("Player");
		Enter(11);
		Enter(12);
		Assert.False(Get<SpriteRenderer>("Player").enabled);
		Assert.True(Get<Animator>("Anim_Player_sautInBoat2").GetBool("go"));
		// Event 11's colour scene starts this sound (see the colour test below); boarding the boat
		// is expected to have stopped it.
		Assert.False(Get<AudioSource>("trigEvent11").isPlaying);
		Wait(1);
		AssertAt(524.8f, 4.8f);
		Assert.Equal(3, hero.state);
		Assert.Equal(526f, Find("MouseCursor").transform.position.x, 3);
		// A boat stride of 0.09 against the walking stride of 0.06 checked after landing shows
		// that boarding changes the movement speed and landing restores it.
		Assert.Equal(0.09f, Stride(), 3);
		Enter(13);
		Wait(1);
		AssertAt(-20.7f, -10.8f);
		Assert.Equal(0, hero.state);
		Assert.True(Get<SpriteRenderer>("cleanboat_2").enabled);
		Assert.Equal(0.06f, Stride(), 3);
	}

	[Fact]
	public void PlantEventsGrowTheirSetAndPlayTheSoundOnce()
	{
		AudioSource sound = Get<AudioSource>("sonEvent3-0");
		Enter(3);
		// Event 3 grows plant set 1 only. Set 2 waits for event 6.
		Assert.All(Scene.Plants(1), n => Assert.True(Get<Animator>(n).GetBool("go")));
		Assert.False(Get<Animator>(Scene.Plants(2)[0]).GetBool("go"));
		Assert.True(sound.isPlaying);
		sound.Stop();
		// The Part makes the second Enter a fresh entry; with the sound stopped by hand, its
		// silence afterwards shows the event plays it only once.
		Host.Part(Find("Player"), Find("trigEvent3"));
		Enter(3);
		Assert.False(sound.isPlaying);
		Enter(6);
		Assert.All(Scene.Plants(2), n => Assert.True(Get<Animator>(n).GetBool("go")));
	}

	[Fact]
	public void LeverLowersTheBridgeThenOpensTheWall()
	{
		GameObject wall = Find("2 mur - pont levis");
		Enter(4);
		Assert.True(Get<Animator>("levieranim").GetBool("go"));
		// Each pair of waits brackets a timing. The bridge animation starts between 2.9 and 3
		// seconds after the lever. The wall keeps its collider until between 4.9 and 5 seconds,
		// then loses both collider and sprite.
		Wait(2.9f);
		Assert.False(Get<Animator>("pont").GetBool("go"));
		Wait(0.1f);
		Assert.True(Get<Animator>("pont").GetBool("go"));
		Wait(1.9f);
		Assert.True(wall.GetComponent<BoxCollider2D>().enabled);
		Wait(0.1f);
		Assert.False(wall.GetComponent<BoxCollider2D>().enabled || wall.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, Config.controls);
	}

	[Fact]
	public void RidingBirdMountsAtBirdSpeedAndDismounts()
	{
		Player hero = Get<Player>("Player");
		Enter(7);
		Wait(1);
		AssertAt(271.8f, -4.2f);
		Assert.Equal(6, hero.state);
		// State 6 comes with a 0.1 stride on the bird, and state 0 with the 0.06 walking stride
		// once dismounted.
		Assert.Equal(0.1f, Stride(), 3);
		Enter(8);
		Wait(1);
		AssertAt(382.7f, -3.1f);
		Assert.Equal(0, hero.state);
		Assert.Equal(0.06f, Stride(), 3);
	}

	[Fact]
	public void GiantWakesAndTheRockLiftsThePlayerOver()
	{
		Enter(9);
		Assert.True(Get<Animator>("geant").GetBool("go"));
		// Event 10 takes controls while the rock lifts the player. A second later he is set down,
		// the rock animation sprite is hidden and controls are back.
		Enter(10);
		Assert.Equal(-1, Config.controls);
		Wait(1);
		AssertAt(392.2f, 24.9f);
		Assert.False(Get<SpriteRenderer>("anim_passe_rocher_UP").enabled);
		Assert.Equal(0, Config.controls);
	}

	[Fact]
	public void ColourSceneHoldsTheCameraThenIsDoneUntilOgreOneIsGone()
	{
		CameraFollow cam = Get<CameraFollow>("Main Camera");
		TriggerEvent trig = Get<TriggerEvent>("trigEvent11");
		Enter(11);
		Assert.Same(Find("targetCamEvent11"), cam.target);
		Assert.All(Enumerable.Range(1, 6), n => Assert.True(Get<changeColorFX>("ogre" + n).go));
		Assert.All(Enumerable.Range(1, 6).Select(n => "eye" + n).Concat(Enumerable.Range(1, 4).Select(n => "brume" + n)),
			n => Assert.True(Get<Animator>(n).GetBool("go")));
		Assert.True(Get<AudioSource>("trigEvent11").isPlaying);
		// After ten seconds the camera is back on the player and the trigger is done. A done
		// trigger must not take the camera again on re-entry, and destroying ogre1 is expected to
		// clear done within two frames.
		Wait(10);
		Assert.Same(Find("Player"), cam.target);
		Assert.True(trig.done);
		Host.Part(Find("Player"), trig.gameObject);
		Enter(11);
		Assert.Same(Find("Player"), cam.target);
		Object.Destroy(Find("ogre1"));
		Host.Step(2);
		Assert.False(trig.done);
	}

	[Fact]
	public void HueEventPicksAWholeHueAndEasesTowardIt()
	{
		SimpleLUT lut = Get<SimpleLUT>("CameraParallax");
		Enter(15);
		float next = Get<NextHueFX>("CameraParallax").nexthue, hue = lut.Hue;
		Assert.InRange(next, 0f, 359f);
		// The drawn hue must be a whole number from 0 to 359. One step then moves the LUT hue 0.1%
		// of the way to it; for example, from 100 toward 200 it becomes 100.1.
		Assert.Equal(0f, next % 1f);
		Host.Step();
		Assert.Equal(hue + (next - hue) * 0.001f, lut.Hue, 4);
	}

	[Fact]
	public void UnknownEventOnlyEndsTheInteractionAndMainRefusesIt()
	{
		System.IO.TextWriter err = System.Console.Error, log = new System.IO.StringWriter();
		Host.Touch(Find("Player"), Find("trigEvent0"));
		// Standard error is redirected around the call so that the message written for the unknown
		// event number can be checked, and it is put back right after.
		System.Console.SetError(log);
		Get<Event>("e0").Launch(16);
		System.Console.SetError(err);
		Assert.False(Get<Player>("Player").act || Get<SpriteRenderer>("halo-player-interact").enabled);
		Assert.Contains("EVENT INTROUVABLE", log.ToString());
		Assert.False(Get<Image>("PersoParle").enabled);
		Assert.Equal(0, Config.controls);
		// Event 16 is past e0 to e15. Launched through an Event, it only ends the interaction by
		// clearing act and the halo. Main.LaunchEvent is expected to throw instead.
		Assert.ThrowsAny<System.Exception>(() => Get<Main>("Main").LaunchEvent(16));
	}
}
