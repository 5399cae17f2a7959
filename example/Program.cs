// The start: takes the save folder (first argument, default `save`), loads the scene and reads commands from
// standard input, one per line; the end of input quits as `quit` does.
using System;
using System.Collections;
using CielaSpike;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.Start(args.Length > 0 ? args[0] : "save");
		var commands = new Commands(Scene.Load());
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!commands.Run(line)) return;
		commands.Run("quit");
	}
}

// A Thread Ninja user for the tools: sums on a background thread, then reports on the main thread.
public class NinjaUser : MonoBehaviour
{
	void Start() => this.StartCoroutineAsync(Sum());

	IEnumerator Sum()
	{
		long sum = 0;
		for (int i = 1; i <= 1000000; i++) sum += i;
		yield return Ninja.JumpToUnity;
		Debug.Log("Thread Ninja: summed " + sum + " in the background, reported on the main thread");
		yield return Ninja.JumpBack;
	}
}
