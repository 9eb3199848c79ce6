// Stand-in for the Google Analytics plugin: its server can't be had, so a dispatched hit is printed as one line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	readonly List<object> hits = new List<object>();

	public void Add(object hit)
	{
		hits.Add(hit);
	}

	public void Dispatch()
	{
		foreach (object hit in hits)
			Console.WriteLine("Analytics: " + hit);
		hits.Clear();
	}
}

public class GAEvent
{
	readonly string category, action, label;
	readonly long value;

	public GAEvent(string category, string action, string label, long value)
	{
		this.category = category;
		this.action = action;
		this.label = label;
		this.value = value;
	}

	public override string ToString()
	{
		return "event " + category + " " + action + " " + label + " " + value;
	}
}

public class GALevel
{
	readonly string name;

	public GALevel(string name)
	{
		this.name = name;
	}

	public override string ToString()
	{
		return "level " + name;
	}
}

// Measures the game's time between Start and Stop.
public class GAUserTimer
{
	readonly string category, label;
	float start, time;

	public GAUserTimer(string category, string label)
	{
		this.category = category;
		this.label = label;
	}

	public void Start()
	{
		start = Time.fixedTime;
	}

	public void Stop()
	{
		time = Time.fixedTime - start;
	}

	public override string ToString()
	{
		return "timing " + category + " " + label + " " + time + "s";
	}
}
