// Stand-in for the Google Analytics plugin: a plain stand-in (analytics are not rebuilt). Added events wait in a
// queue; Dispatch prints them and moves them to `sent`.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GAEvent
{
	public readonly string category, action;

	public GAEvent(string category, string action)
	{
		this.category = category;
		this.action = action;
	}
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	/// <summary>Dispatched events, oldest first; cleared on EngineHost.Resetting.</summary>
	public readonly List<GAEvent> sent = new List<GAEvent>();
	readonly List<GAEvent> queue = new List<GAEvent>();

	GoogleAnalytics() { EngineHost.Resetting += () => { sent.Clear(); queue.Clear(); }; }

	public void Add(GAEvent ev)
	{
		queue.Add(ev);
		Console.WriteLine("[GoogleAnalytics] Add " + ev.category + "/" + ev.action);
	}

	public void Dispatch()
	{
		var lines = new List<string>();
		foreach (var ev in queue) lines.Add(ev.category + "/" + ev.action);
		Console.WriteLine("[GoogleAnalytics] Dispatch " + string.Join(" ", lines));
		sent.AddRange(queue);
		queue.Clear();
	}
}
