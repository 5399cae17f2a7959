// The tests' start: a fresh engine, the start's scene loaded with a save folder, and its commands run as
// typed lines, returning what they print (engine and stand-in lines included).
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Start : IDisposable
{
	public readonly string Folder;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	readonly Commands commands;
	readonly bool ownFolder;

	/// <summary>Starts the game in a new temporary save folder (removed on Dispose), or again in an earlier start's folder.</summary>
	public Start(string folder = null)
	{
		ownFolder = folder == null;
		Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-start-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset(); // the previous start's teardown prints to its own output
		Console.SetOut(output);
		Console.SetError(output);
		EngineHost.Start(Folder);
		commands = new Commands(Scene.Load());
	}

	/// <summary>Starts again in the folder from saved prefs: those in memory (an earlier start's), the tutorial done, no daily bonus
	/// due, and these (name, int or string value) pairs over them.</summary>
	public static Start Returning(string folder, params (string name, object value)[] prefs) => Returning(folder, null, 0, prefs);

	/// <summary>The same, then seeds Random if given a seed and waits the seconds (for the home).</summary>
	public static Start Returning(string folder, int? seed, int wait, params (string name, object value)[] prefs)
	{
		PlayerPrefs.SetInt("PrefsTutorial", 1);
		PlayerPrefs.SetString("PrefsLoginDay", "2099-01-01");
		foreach (var (name, value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(name, i); else PlayerPrefs.SetString(name, (string)value);
		PlayerPrefs.Save();
		var s = new Start(folder);
		if (seed != null) UnityEngine.Random.InitState(seed.Value);
		if (wait > 0) s.Run("wait " + wait);
		return s;
	}

	/// <summary>Runs the command lines and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines) commands.Run(line);
		return output.ToString().Substring(from);
	}

	/// <summary>Everything printed since the start (the loading's lines too).</summary>
	public string Output => output.ToString();

	public void Dispose()
	{
		EngineHost.Reset();
		Console.SetOut(stdout);
		Console.SetError(stderr);
		if (ownFolder && Directory.Exists(Folder)) Directory.Delete(Folder, true);
	}
}
