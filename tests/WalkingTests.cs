/*
 * Checks player movement, camera following, teleports, ladders and zoom in a scene that advances
 * one frame per Host.Step. Each test drives the host with clicks, key presses, wheel notches and
 * touches, then reads positions, component fields and the animator through the lookup helpers
 * below. Frame counts are part of what is expected, because movement and easing happen once per
 * step. Most tests call PressStart first, but the two refusal tests and the MoveTest test don't.
 */
using UnityEngine;
using Xunit;

public class WalkingTests : SceneTest
{
	static GameObject Player => Find("Player");
	static Player Hero => Get<Player>("Player");
	static Vector3 Pos(string name) => Find(name).transform.position;
	/// <summary>
	/// The tests compare the animator's "state" integer with Hero.state to check that the animation
	/// follows the player's state.
	/// </summary>
	static int AnimState => Get<Animator>("Player").GetInteger("state");
	static float Gravity => Get<Rigidbody2D>("Player").gravityScale;
	static CameraFollow Cam => Get<CameraFollow>("Main Camera");

	/// <summary>
	/// Presses the key again on every frame, so it counts as held for that many frames. In
	/// MoveTest, 50 frames of E reach x = 5, which is 0.1 per frame.
	/// </summary>
	static void Hold(KeyCode key, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Host.Press(key);
			Host.Step();
		}
	}

	/// <summary>
	/// Steps one frame after each wheel notch so the zoom is applied before anything is asserted.
	/// </summary>
	static void Scroll(float v)
	{
		Host.Scroll(v);
		Host.Step();
	}

	[Fact]
	public void ClickWalksThePlayerToTheCursor()
	{
		PressStart();
		// The cursor lands at (2, -1.5) on the first step, but the player only starts moving on
		// the second step, going 0.06 along x and staying at y = -10.
		Host.Click(784, 360);
		Host.Step();
		Assert.Equal(2f, Pos("MouseCursor").x, 3);
		Assert.Equal(-1.5f, Pos("MouseCursor").y, 3);

		Host.Step();
		Assert.Equal(0.95f, Get<SpriteRenderer>("MouseCursor").color.a, 3);
		Assert.Equal(0.06f, Pos("Player").x, 4);
		Assert.Equal(-10f, Pos("Player").y);
		Assert.Equal(1, Hero.state);
		Assert.Equal(1, AnimState);
		Assert.Equal(1f, Player.transform.localScale.x);
		AudioSource sound = Get<AudioSource>("Player");
		// Each step plays exactly one footstep one-shot, with its pitch drawn from a range around
		// 1.
		Assert.Equal(new[] { Hero.sonMarche }, sound.oneShots);
		Assert.InRange(sound.pitch, 0.85f, 1.15f);

		// Within 40 more frames the player stops exactly on the cursor, goes back to state 0, and
		// the cursor fades to alpha 0.
		Host.Step(40);
		Assert.Equal(Pos("MouseCursor").x, Pos("Player").x);
		Assert.Equal(0, Hero.state);
		Assert.Equal(0, AnimState);
		Assert.Equal(0f, Get<SpriteRenderer>("MouseCursor").color.a, 3);

		// A click left of the player flips localScale.x to -1.
		Host.Click(0, 360);
		Host.Step(2);
		Assert.Equal(-1f, Player.transform.localScale.x);
		Assert.InRange(sound.pitch, 0.75f, 1.25f);
	}

	[Fact]
	public void ClickMovesNothingWhileControlsAreLocked()
	{
		PressStart();
		// Locking controls sets Config.controls to -1, so the click moves neither the cursor nor
		// the player away from the spawn point.
		Find("Config").SendMessage("disableControls");
		Host.Click(1280, 360);
		Host.Step(3);
		Assert.Equal(-1, Config.controls);
		Assert.Equal(new Vector3(0f, -10f, 0f), Pos("MouseCursor"));
		Assert.Equal(new Vector3(0f, -10f, 0f), Pos("Player"));
	}

	[Fact]
	public void GodModeFollowsTheCursorInXAndY()
	{
		PressStart();
		// G toggles gravity between 0 and 2. With gravity at 0 the player follows the cursor on
		// both axes, so a click at the top corner lifts it to y = 3.5.
		Host.Press(KeyCode.G);
		Host.Step();
		Assert.Equal(0f, Gravity);

		Host.Click(1280, 720);
		Host.Step(2);
		Assert.Equal(Pos("MouseCursor").x, Pos("Player").x);
		Assert.Equal(Pos("MouseCursor").y, Pos("Player").y);
		Assert.Equal(3.5f, Pos("Player").y, 3);

		Host.Press(KeyCode.G);
		Host.Step();
		Assert.Equal(2f, Gravity);
	}

	[Fact]
	public void FallingOutReturnsToSpawnWithDefaultSpeedAndState()
	{
		PressStart();
		Host.Click(1280, 360);
		Host.Step();
		// Changes the speed and state, then drops the player below the level. One step then brings
		// the player and cursor back to spawn with state 0. The later 0.06 first move shows the
		// speed is back to its default.
		Hero.setSpeed(2);
		Hero.state = 3;
		Player.transform.position = new Vector3(5f, -100f, 0f);
		Host.Step();
		Assert.Equal(new Vector3(0f, -10f, 0f), Pos("Player"));
		Assert.Equal(new Vector3(0f, -10f, 0f), Pos("MouseCursor"));
		Assert.Equal(0, Hero.state);

		Host.Click(1280, 360);
		Host.Step(2);
		Assert.Equal(0.06f, Pos("Player").x, 4);
	}

	[Fact]
	public void LadderClimbsToTheSecondPointThenGivesControlBack()
	{
		PressStart();
		// The two points are the bottom and the top of the ladder. During the climb, controls,
		// gravity and the collider are switched off.
		Player.SendMessage("echelle", new[] { new Vector2(0f, -10f), new Vector2(0f, -7f) });
		Hero.state = 2;
		Host.Step();
		Assert.Equal(-1, Config.controls);
		Assert.Equal(0f, Gravity);
		Assert.False(Hero.collider.enabled);
		Assert.Equal(2, AnimState);
		Assert.InRange(Pos("Player").y, -9.99f, -7f);

		// After 60 frames the player sits exactly on the top point, and controls, gravity,
		// collider and state are restored.
		Host.Step(60);
		Assert.Equal(new Vector3(0f, -7f, 0f), Pos("Player"));
		Assert.Equal(0, Config.controls);
		Assert.Equal(2f, Gravity);
		Assert.True(Hero.collider.enabled);
		Assert.Equal(0, Hero.state);
	}

	[Fact]
	public void LadderRefusesOtherThanTwoPoints()
	{
		Host.Step();
		Assert.Throws<UnityException>(() => Player.SendMessage("echelle", new Vector2[3]));
	}

	[Fact]
	public void WallForceStopsThePlayerAndTheStepsPlayAgainAfterIt()
	{
		PressStart();
		Host.Click(1280, 360);
		Host.Step(3);
		Assert.Equal(1, AnimState);

		// Touching the wall sets the animation to 0. After Part, walking resumes and adds one
		// footstep per frame.
		Host.Touch(Player, Find("2 mur - pont levis"));
		Assert.Equal(0, AnimState);
		Host.Part(Player, Find("2 mur - pont levis"));
		int steps = Get<AudioSource>("Player").oneShots.Count;
		Host.Step(3);
		Assert.Equal(steps + 3, Get<AudioSource>("Player").oneShots.Count);
	}

	[Fact]
	public void TeleportMovesPlayerAndCursor()
	{
		PressStart();
		// The teleport applies on touch, with no step needed.
		Host.Touch(Player, Find("tp"));
		Assert.Equal(new Vector3(60f, -5f, 0f), Pos("Player"));
		Assert.Equal(new Vector3(60f, -5f, 0f), Pos("MouseCursor"));
	}

	[Fact]
	public void ForceTeleportKeepsCameraAndSunOffsets()
	{
		PressStart();
		// The 5 steps let the camera lag behind, so its offset from the player is not zero.
		// tpForce must then shift the camera and the sun by the same amount as the player, keeping
		// z at -10.
		Hero.Teleport(new[] { 20f, -10f });
		Host.Step(5);
		Vector3 cam = Pos("Player") - Pos("Main Camera"), sun = Pos("Player") - Pos("Soleil");
		Assert.NotEqual(0f, cam.x);

		Host.Touch(Player, Find("tpForce"));
		Assert.Equal(new Vector3(120f, 0f, 0f), Pos("Player"));
		Assert.Equal(new Vector3(120f, 0f, 0f), Pos("MouseCursor"));
		Vector3 cam2 = Pos("Player") - Pos("Main Camera"), sun2 = Pos("Player") - Pos("Soleil");
		Assert.Equal(cam.x, cam2.x, 3);
		Assert.Equal(cam.y, cam2.y, 3);
		Assert.Equal(sun.x, sun2.x, 3);
		Assert.Equal(sun.y, sun2.y, 3);
		Assert.Equal(-10f, Pos("Main Camera").z);
	}

	[Fact]
	public void AnimatedTeleportLocksControlsForItsSeconds()
	{
		PressStart();
		Host.Touch(Player, Find("tpAnim"));
		Assert.Equal(-1, Config.controls);
		Assert.Equal(5, AnimState);
		Assert.Equal(new Vector3(90f, -10f, 0f), Pos("Player"));

		// The lock lasts one second: it is still on at 0.9 s and off at 1.0 s.
		Wait(0.9f);
		Assert.Equal(-1, Config.controls);
		Wait(0.1f);
		Assert.Equal(0, Config.controls);
	}

	[Fact]
	public void TeleportRefusesOtherThanTwoValues()
	{
		Host.Step();
		Assert.Throws<UnityException>(() => Player.SendMessage("Teleport", new float[1]));
		Assert.Throws<UnityException>(() => Player.SendMessage("ForceTeleport", new float[3]));
	}

	[Fact]
	public void CameraFollowsThePlayerPastTheMarginSmoothed()
	{
		PressStart();
		// At x = 0.5 the player is inside the margin, so the camera stays put.
		Hero.Teleport(new[] { 0.5f, -10f });
		Host.Step();
		Assert.Equal(new Vector3(0f, -1.5f, -10f), Pos("Main Camera"));

		// The camera covers 16% of the gap per step: 0 + (10 - 0) × 0.16 = 1.6.
		Hero.Teleport(new[] { 10f, -10f });
		Host.Step();
		Assert.Equal(1.6f, Pos("Main Camera").x, 3);
		Assert.Equal(-1.5f, Pos("Main Camera").y, 3);
		Host.Step(100);
		Assert.InRange(Pos("Main Camera").x, 9f, 10f);
	}

	[Fact]
	public void CameraFollowsItsTargetInsteadOfThePlayer()
	{
		PressStart();
		Cam.setTarget(Find("targetCamEvent11"));
		Host.Step();
		Assert.Equal(48f, Pos("Main Camera").x, 3);

		// With the target cleared, the camera eases back toward the player at x = 0: 48 - 48 ×
		// 0.16 = 40.32.
		Cam.setTarget(null);
		Host.Step();
		Assert.Equal(40.32f, Pos("Main Camera").x, 3);
	}

	[Fact]
	public void TriggerCamSetsStopYAndCap()
	{
		PressStart();
		Host.Touch(Player, Find("trigCamFree"));
		Assert.False(Cam.stopY);
		Assert.Equal(0.5f, Cam.cap);
		Host.Step();
		float y = Pos("Main Camera").y;
		Assert.Equal(-2.36f, y, 3);

		// trigCamStop brings stopY back and a cap of 0.1. The y then moves 16% of the way back
		// toward -1.5 per step.
		Host.Touch(Player, Find("trigCamStop"));
		Assert.True(Cam.stopY);
		Assert.Equal(0.1f, Cam.cap);
		Host.Step();
		Assert.Equal(y + (-1.5f - y) * 0.16f, Pos("Main Camera").y, 3);
	}

	[Fact]
	public void WheelZoomsTheParallaxCameraWithinItsBounds()
	{
		PressStart();
		Camera parallax = Get<Camera>("CameraParallax");
		Host.Touch(Player, Find("trigCamFree"));
		// One notch shrinks the size from 14 to 13.8 and lowers cap to 0.4. Repeated notches stop
		// near 12 when zooming in and near 17 when zooming out.
		Scroll(1f);
		Assert.Equal(13.8f, parallax.orthographicSize, 3);
		Assert.Equal(0.4f, Cam.cap, 3);
		Scroll(-1f);
		Assert.Equal(14f, parallax.orthographicSize, 3);

		for (int i = 0; i < 20; i++) Scroll(1f);
		Assert.InRange(parallax.orthographicSize, 11.79f, 12.01f);
		for (int i = 0; i < 40; i++) Scroll(-1f);
		Assert.InRange(parallax.orthographicSize, 16.875f, 17.08f);
	}

	[Fact]
	public void MoveTestMovesWithEAndA()
	{
		Hold(KeyCode.E, 50);
		Assert.Equal(5f, Pos("MoveTest").x, 3);
		Hold(KeyCode.A, 25);
		Assert.Equal(2.5f, Pos("MoveTest").x, 3);
		Assert.Equal(5f, Pos("MoveTest").y);
	}
}
