using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One scene and one engine for all: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new scene "Main", loaded as the example loads it.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		Host.RegisterScene("Main", Scene.Build);
		SceneManager.LoadScene("Main");
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static void Wait(float seconds) => Host.Step((int)Math.Round(seconds / Host.FixedStep));

	/// <summary>After the first frame, what the start button does: Main.setGameState(1), then Config.enableControls.</summary>
	protected static void PressStart()
	{
		Host.Step();
		Find("Main").SendMessage("setGameState", 1);
		Find("Config").SendMessage("enableControls");
		Host.Step();
	}
}
