/*
 * Checks level streaming, game-state changes and the sun's state in the scene. Levels reads the
 * children of ListLevelsActifs, and Enter touches the player to a trigger and steps one frame. Sun
 * colour changes are compared as per-channel differences written in 0-255 units.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	static GameObject[] Levels()
	{
		Transform t = Find("ListLevelsActifs").transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject).ToArray();
	}

	/// <summary>
	/// The names are sorted as strings, so ids must be passed in ascending order.
	/// </summary>
	static void AssertLevels(params int[] ids) =>
		Assert.Equal(ids.Select(i => "InstLevel_" + i), Levels().Select(o => o.name).OrderBy(n => n));

	static void Enter(string trigger)
	{
		Host.Touch(Find("Player"), Find(trigger));
		Host.Step();
	}

	static Color Colour(string name) => Get<SpriteRenderer>(name).color;

	/// <summary>
	/// Converts the expected per-channel change from 0-255 units to the 0-1 scale of Color, to 4
	/// decimals.
	/// </summary>
	static void Stepped(Color from, Color to, float r, float g, float b)
	{
		Assert.Equal(r / 255f, to.r - from.r, 4);
		Assert.Equal(g / 255f, to.g - from.g, 4);
		Assert.Equal(b / 255f, to.b - from.b, 4);
	}

	[Fact]
	public void EnteringALevelTriggerKeepsItsNeighboursAndDestroysTheRest()
	{
		Host.Step();
		GameObject kept = Find("InstLevel_1"), gone = Find("InstLevel_5");
		// Entering a level keeps the level before and after it. InstLevel_1 must be the same
		// object, and InstLevel_5 must be destroyed, which Unity reports through == null.
		Enter("trigLevel2");
		AssertLevels(1, 2, 3);
		Assert.Same(kept, Find("InstLevel_1"));
		Assert.True(gone == null);
	}

	[Fact]
	public void LevelsWrapAtBothEndsAndChangeOnlyForThePlayerOnANewLevel()
	{
		Host.Step();
		GameObject[] start = Levels();
		// The cursor touching a trigger changes nothing, and entering trigLevel0 leaves the
		// starting set as it was. Levels 5 and 0 wrap around to each other.
		Host.Touch(Find("MouseCursor"), Find("trigLevel3"));
		Enter("trigLevel0");
		Assert.Equal(start, Levels());

		Enter("trigLevel5");
		AssertLevels(0, 4, 5);
		Enter("trigLevel0");
		AssertLevels(0, 1, 5);
	}

	[Fact]
	public void StartingTheGameHidesTheStartCanvasOnTheNextFrame()
	{
		Host.Step();
		Main main = Get<Main>("Main");
		// The start canvas is still active until the next step.
		Find("Main").SendMessage("setGameState", 1);
		Assert.True(main.canvasStart.activeSelf);
		Host.Step();
		Assert.False(main.canvasStart.activeSelf);
	}

	[Fact]
	public void GameStateOtherThanZeroOrOneThrows()
	{
		Main main = Get<Main>("Main");
		main.setGameState(1);
		// Both -1 and 2 throw and leave the state at 1.
		foreach (int bad in new[] { -1, 2 })
			Assert.Throws<UnityException>(() => main.setGameState(bad));
		Assert.Equal(1, main.gameState);
		main.setGameState(0);
		Assert.Equal(0, main.gameState);
	}

	[Fact]
	public void EnteringASunTriggerStepsTheSunTowardItsState()
	{
		PressStart();
		Color halo = Colour("halo"), mine = Colour("halo-player-interact");
		// The interact halo copies the halo's RGB, with alpha 0.4.
		Assert.Equal((halo.r, halo.g, halo.b, 0.4f), (mine.r, mine.g, mine.b, mine.a));
		Assert.Equal(0.2f, Find("halo-player-interact").transform.localScale.x);

		Host.Touch(Find("Player"), Find("trigSun4"));
		Host.Click(1280, 360);
		Host.Step();
		Assert.Same(Get<Main>("Main").listSun[4], Get<Main>("Main").getSunState());
		Transform sun = Find("Soleil").transform;
		Color s1 = Colour("Soleil"), s2 = Colour("Soleil2"), h = Colour("halo");
		float y = sun.position.y;
		// Over 20 frames each colour moves by 10/255 per channel, the halo's blue going down. The
		// sun's y closes the gap to 12 by a factor of 0.999 per frame.
		Host.Step(20);

		Stepped(s1, Colour("Soleil"), 10, 10, 10);
		Stepped(s2, Colour("Soleil2"), 10, 10, 10);
		Stepped(h, Colour("halo"), 10, 10, -10);
		Assert.Equal(12f - (12f - y) * MathF.Pow(0.999f, 20), sun.position.y, 3);
		Assert.InRange(sun.position.x, 0.01f, Find("Player").transform.position.x - 0.01f);
		Assert.Equal(0.5f, sun.localScale.x);
	}

	[Fact]
	public void SunStateRefusesBadColoursAndKeepsItsState()
	{
		SunState s = Get<Main>("Main").listSun[4];
		float[] before = s.getRGB().SelectMany(c => c).ToArray(), ok = { 0f, 128f, 255f };
		var bad = new[] {
			(new[] { 1f, 2f }, ok, ok), (ok, new[] { 1f, 2f, 3f, 4f }, ok), (ok, ok, new float[0]),
			(new[] { 256f, 0f, 0f }, ok, ok), (ok, new[] { 0f, -1f, 0f }, ok), (ok, ok, new[] { 0f, 0f, 255.5f }),
		};
		// Each triple has a wrong length or a value outside 0-255, 255.5 included. Each must throw
		// and leave the RGB, a y of 12 and a scale of 0.7 unchanged.
		foreach (var (c1, c2, c3) in bad)
		{
			Assert.Throws<UnityException>(() => s.setSunState(4, c1, c2, c3, 1f, 2f));
			Assert.Equal(before, s.getRGB().SelectMany(c => c));
			Assert.Equal((12f, 0.7f), (s.getPosY(), s.getScale()));
		}
		s.setSunState(4, ok, ok, ok, 1f, 2f);
		Assert.Equal(ok, s.getRGB()[2]);
	}
}
