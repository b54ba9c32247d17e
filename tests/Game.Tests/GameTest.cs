// Shared set-up: a fresh engine, scripts' statics and player prefs for each test, the scenes of examples/Play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	// The scripts' static fields as they start, put back before each test.
	static readonly Dictionary<FieldInfo, object> statics = typeof(GameManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	protected GameTest()
	{
		Host.Reset();
		foreach (KeyValuePair<FieldInfo, object> field in statics) field.Key.SetValue(null, field.Value);
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Application.platform = RuntimePlatform.LinuxPlayer;
		Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", null);
		Scenes.Register();
	}

	public virtual void Dispose()
	{
		File.Delete(PlayerPrefs.Path);
		Assert.Empty(Host.Errors);
	}

	// Boots as the player does: the GameManager loads "_Demo" on its first frame.
	protected static void Boot() { Host.Start("_Boot"); Host.Step(); }
	protected static void ToTitle() { Boot(); Click("continue"); Host.Step(); }
	protected static GameObject Get(string path) { return GameObject.Find(path); }
	protected static string Text(string path) { return Get(path).guiText.text; }
	protected static void Click(string path) { Host.Click(Get(path)); Host.Step(); }

	// Runs frames until the condition holds, failing after the given seconds of game time.
	protected static void RunUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; !condition(); t += Host.FrameTime)
		{
			Assert.True(t < seconds, "condition not met in " + seconds + " s");
			Host.Step();
		}
	}

	// From the title to a running level: the countdown over, control enabled.
	protected static GameObject StartRun(string button = "menu_timed_60")
	{
		Click(button);
		RunUntil(() => GameManager.can_start, 8);
		return Get("Car");
	}
}
