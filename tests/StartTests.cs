/*
 * Checks what Main builds on load: events e0 to e15, nine sun states and three first levels in
 * that order, with controls off. After start, a click at (1280, 360) hides the start canvas and
 * the player ends at positive x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	static string[] Children(string parent)
	{
		Transform t = GameObject.Find(parent).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
	}

	[Fact]
	public void MainAwakeMakesEventsSunStatesAndFirstLevels()
	{
		Assert.Equal(Enumerable.Range(0, 16).Select(i => "e" + i), Children("Evenements"));
		Assert.Equal(Enumerable.Range(0, 9).Select(i => "sunState" + i), Children("SunStates"));
		Assert.Equal(new[] { "InstLevel_5", "InstLevel_0", "InstLevel_1" }, Children("ListLevelsActifs"));
		Assert.Equal(-1, Config.controls);

		PressStart();
		Host.Click(1280, 360);
		Host.Step(5);
		Assert.False(Get<Main>("Main").canvasStart.activeSelf);
		Assert.True(Find("Player").transform.position.x > 0f);
	}
}
