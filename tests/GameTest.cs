using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset stand-in, the host's scenes and an empty save folder
/// (XDG_CONFIG_HOME points at a temporary folder).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	readonly string home;

	protected GameTest()
	{
		EngineHost.Reset();
		SteamState.Reset();
		home = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		// The folder must exist, or the application-data folder is taken to be missing.
		Directory.CreateDirectory(home);
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
		EngineHost.Output = Log.Add;
		Scenes.Register();
	}

	/// <summary>No script may have thrown during the test.</summary>
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
		if (Directory.Exists(home)) Directory.Delete(home, true);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>The folder under the application-data folder in which the game has saved.</summary>
	protected string SaveFolder
	{
		get { return Path.GetDirectoryName(Directory.GetFiles(home, "CONFIG.XML", SearchOption.AllDirectories).Single()); }
	}

	protected static ud_god God { get { return GameObject.Find("god").GetComponent<ud_god>(); } }

	protected static ud_pausemenu Menu { get { return GameObject.Find("pausemenu").GetComponent<ud_pausemenu>(); } }

	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(); }

	/// <summary>Holds the keys (and AXIS=VALUE, gui:LABEL tokens) for n frames.</summary>
	protected static void Frames(int n, params string[] tokens)
	{
		KeyStep step = KeyStep.Parse(new[] { n + " " + string.Join(" ", tokens) })[0];
		for (int i = 0; i < n; i++)
		{
			EngineHost.SetInput(step.Keys, step.Axes, i == 0 ? step.Clicks : null);
			EngineHost.Step();
		}
	}

	/// <summary>Frames left after a press, for the screen to take the next one.</summary>
	protected int PressGap = 20;

	/// <summary>A one-frame press, then PressGap frames with nothing held.</summary>
	protected void Press(params string[] tokens)
	{
		Frames(1, tokens);
		Frames(PressGap);
	}

	protected void Press(int times, string key)
	{
		for (int i = 0; i < times; i++) Press(key);
	}

	/// <summary>A tap: the keys for one frame, then one frame with nothing held.</summary>
	protected static void Tap(params string[] tokens)
	{
		Frames(1, tokens);
		Frames(1);
	}
}
