// The start of the game: registers the scenes, starts as the build does and plays a key file on
// the frame loop, printing the game's log lines, the scene loads and a status line after each step.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Play is reached from the title, where the trial's rules are applied.
		if (args.Length < 1 || args.Length > 2 || (args.Length > 1 && Array.IndexOf(new[] { "00_title", "02_ending", "03_ranking", "yume" }, args[1]) < 0))
		{
			Console.Error.WriteLine("usage: dotnet run --project host -- KEYFILE [00_title|02_ending|03_ranking|yume]");
			return 2;
		}
		List<KeyStep> steps;
		try
		{
			steps = KeyStep.Parse(File.ReadAllLines(args[0]));
		}
		catch (Exception e) when (e is IOException || e is FormatException || e is UnauthorizedAccessException)
		{
			Console.Error.WriteLine(e.Message);
			return 2;
		}
		Scenes.Register();
		Scenes.Launch(args.Length > 1 ? args[1] : "00_title");
		Console.WriteLine(Scenes.Status());
		foreach (KeyStep step in steps)
		{
			for (int f = 0; f < step.Frames && !EngineHost.QuitRequested; f++)
			{
				EngineHost.SetInput(step.Keys, step.Axes, f == 0 ? step.Clicks : null);
				EngineHost.Step();
			}
			Console.WriteLine(Scenes.Status());
			if (EngineHost.QuitRequested)
			{
				Console.WriteLine("Application.Quit: the run ends.");
				break;
			}
		}
		EngineHost.Quit();
		return 0;
	}
}

/// <summary>
/// One line of a key file: FRAMES [TOKEN...]. A token is a key name (an underscore stands for a
/// space, as in left_shift), a button FireN, AXIS=VALUE, or gui:LABEL (clicked on the step's first
/// frame). # starts a comment.
/// </summary>
public class KeyStep
{
	public int Frames;
	public List<string> Keys = new List<string>();
	public Dictionary<string, float> Axes = new Dictionary<string, float>();
	public List<string> Clicks = new List<string>();

	public static List<KeyStep> Parse(IEnumerable<string> lines)
	{
		List<KeyStep> steps = new List<KeyStep>();
		int number = 0;
		foreach (string raw in lines)
		{
			number++;
			int hash = raw.IndexOf('#');
			string line = (hash >= 0 ? raw.Substring(0, hash) : raw).Trim();
			if (line.Length == 0) continue;
			string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			KeyStep step = new KeyStep();
			if (!int.TryParse(tokens[0], out step.Frames) || step.Frames < 0)
			{
				throw new FormatException("line " + number + ": a step starts with a frame count, not '" + tokens[0] + "'");
			}
			for (int i = 1; i < tokens.Length; i++)
			{
				string t = tokens[i];
				int eq = t.IndexOf('=');
				float value;
				if (t.StartsWith("gui:")) step.Clicks.Add(t.Substring(4));
				else if (eq > 0 && float.TryParse(t.Substring(eq + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)) step.Axes[t.Substring(0, eq)] = value;
				else step.Keys.Add(t.Replace('_', ' '));
			}
			steps.Add(step);
		}
		return steps;
	}
}
