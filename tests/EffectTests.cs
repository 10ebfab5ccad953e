/*
 * Checks the scene's decorative effect components frame by frame: animator speeds, random
 * animation states, colour easing, bobbing flight, a shadow that follows the player, and floating
 * sprites. Each test takes components by object name from the freshly loaded "Main" scene. It
 * overrides public fields or serialized values so the behaviour becomes deterministic. It then
 * advances the host with Host.Step and compares positions, colours or animator parameters with
 * values worked out from those overrides.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void AnimSpeedIsRandomNegativeWhenReversedAndTenForDragonfly()
	{
		// The expected ranges for moth and moth2 mirror each other, so a reversed animator is
		// expected to get the negated random speed, while Dragonfly gets a fixed 10.
		Host.Step();
		Assert.InRange(Get<Animator>("moth").speed, 0.5f, 1.5f);
		Assert.InRange(Get<Animator>("moth2").speed, -1.5f, -0.5f);
		Assert.Equal(10f, Get<Animator>("Dragonfly").speed);
	}

	[Fact]
	public void RandomAnimationsSetTheirStateOnceBelowTheMaximum()
	{
		// Reloading the scene ten times gives twenty fresh draws; requiring more than one distinct
		// value catches a state that is fixed rather than drawn, while the range check keeps every
		// draw within 0 to 2.
		int[] states = Enumerable.Range(0, 10).SelectMany(_ =>
		{
			SceneManager.LoadScene("Main");
			Host.Step();
			return new[] { Get<Animator>("plant0").GetInteger("state"), Get<Animator>("plant1").GetInteger("state") };
		}).ToArray();
		Assert.All(states, s => Assert.InRange(s, 0, 2));
		Assert.True(states.Distinct().Count() > 1);
		BirdRandomAnimation bird = Get<BirdRandomAnimation>("bird");
		// The loop's last scene has already run one frame, and the bird still has no animState, so
		// its draw comes on a later frame and must use the new bounds: with the maximum excluded,
		// 2 and 4 allow only 2 or 3.
		bird.minStates = 2;
		bird.maxStates = 4;
		Animator birdAnim = bird.GetComponent<Animator>();
		Assert.False(birdAnim.parameters.ContainsKey("animState"));

		Host.Step();
		Assert.InRange(birdAnim.GetInteger("animState"), 2, 3);
		// Overwriting both parameters with -1 and then running five more frames checks that each
		// state is drawn once and never rewritten.
		birdAnim.SetInteger("animState", -1);
		Get<Animator>("plant0").SetInteger("state", -1);
		Host.Step(5);
		Assert.Equal(-1, birdAnim.GetInteger("animState"));
		Assert.Equal(-1, Get<Animator>("plant0").GetInteger("state"));
	}

	[Fact]
	public void ChangeColorStartsAtCAndEasesTowardTargetWithGo()
	{
		changeColorFX fx = Get<changeColorFX>("ogre1");
		fx.random = false;
		fx.speed = 0.5f;
		SpriteRenderer sr = fx.GetComponent<SpriteRenderer>();
		// With random off, the colour stays at c for as long as go is false; the 0.6, 0.3 and 0.5
		// expected after one step with go follow from c, the target colour set up for ogre1 and
		// speed 0.5.
		Host.Step(2);
		Assert.Equal(fx.c, sr.color);

		fx.go = true;
		Host.Step();
		Assert.Equal(0.6f, sr.color.r, 4);
		Assert.Equal(0.3f, sr.color.g, 4);
		Assert.Equal(0.5f, sr.color.b, 4);
	}

	[Fact]
	public void FlyingBobsBetweenStartAndOneAbove()
	{
		FlyingFX fly = Get<FlyingFX>("bat");
		fly.rand = false;
		fly.SPEED = 0.25f;
		// With SPEED 0.25, the expected heights rise by 0.25 a step from the start at 2, go one
		// step past 3 to 3.25, fall back to exactly 2 and rise again.
		float[] ys = Enumerable.Range(0, 12).Select(_ => { Host.Step(); return fly.transform.position.y; }).ToArray();
		Assert.Equal(new[] { 2.25f, 2.5f, 2.75f, 3f, 3.25f, 3f, 2.75f, 2.5f, 2.25f, 2f, 2.25f, 2.5f }, ys);
	}

	[Fact]
	public void FollowPlayerTracksHimInsideTheMarginsElseReturnsToMediane()
	{
		followPlayerFX f = Get<followPlayerFX>("shadow");
		Transform player = Find("Player").transform;
		Host.Step();
		// Both later moves close 2% of the gap to x = 4 in one step: 1.96 + 0.02 × (4 − 1.96) with
		// the player far right, and 0 + 0.02 × (4 − 0) = 0.08 with him far left.
		Assert.Equal(1.96f, f.transform.position.x, 4);

		player.position = new Vector3(10f, -10f, 0f);
		Host.Step();
		Assert.Equal(1.96f + 2.04f * 0.02f, f.transform.position.x, 4);

		player.position = new Vector3(-10f, -10f, 0f);
		f.transform.position = new Vector3(0f, 0f, 0f);
		Host.Step();
		Assert.Equal(0.08f, f.transform.position.x, 4);
	}

	[Fact]
	public void SpriteFloaterSpawnsSpritesAndMovesThemToNewTargets()
	{
		SpriteFloater fl = Get<SpriteFloater>("hive");
		fl.spriteNumber = 3;
		// Equal minimum and maximum speeds of 1000 leave no randomness in the speed and let every
		// sprite reach its target long before new targets are drawn, so positions can be compared
		// exactly.
		Scene.SetSerialized(fl, "speedMin", 1000f);
		Scene.SetSerialized(fl, "speedMax", 1000f);
		Host.Step();
		Transform hive = fl.transform;
		Assert.Equal(new[] { "sprite_1", "sprite_2", "sprite_3" }, Enumerable.Range(0, hive.childCount).Select(i => hive.GetChild(i).name));
		Vector2[] first = fl.targetPosition.ToArray();
		for (int i = 0; i < 3; i++)
		{
			GameObject s = hive.GetChild(i).gameObject;
			Assert.NotNull(s.GetComponent<SpriteRenderer>());
			Assert.InRange(s.GetComponent<Animator>().speed, 0.5f, 1.5f);
			Assert.InRange(s.transform.position.x, 7f, 13f);
			Assert.InRange(s.transform.position.y, 2f, 8f);
			Assert.InRange(first[i].x, 7f, 13f);
			Assert.InRange(first[i].y, 2f, 8f);
		}

		// After 50 frames in all, targets are unchanged and each sprite sits on its target; the
		// 51st frame must give every sprite a new target.
		Host.Step(49);
		Assert.Equal(first, fl.targetPosition);
		for (int i = 0; i < 3; i++)
			Assert.Equal(first[i], (Vector2)hive.GetChild(i).position);
		Host.Step();
		Assert.All(Enumerable.Range(0, 3), i => Assert.NotEqual(first[i], fl.targetPosition[i]));
	}
}
