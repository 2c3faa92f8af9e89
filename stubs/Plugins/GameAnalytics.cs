// Stand-in for the GameAnalytics Unity SDK: design events (GA.API.Design.NewEvent) are queued
// and sent, i.e. printed as [ga] lines and kept in GA_Queue.sent, every
// GA.SettingsGA.SubmitInterval seconds of game time or on GA_Queue.ForceSubmit.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				GA_Queue.Add(eventName);
			}

			public static void NewEvent(string eventName, float value)
			{
				GA_Queue.Add(eventName + ":" + value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}

	public static class SettingsGA
	{
		/// <summary>Seconds of game time between two sends.</summary>
		public static int SubmitInterval { get; set; } = 10;
	}
}

public static class GA_Queue
{
	private static readonly List<string> queue = new List<string>();
	private static float sinceSubmit;

	/// <summary>Every event sent so far: its name, with ":value" when it was given one.</summary>
	public static readonly List<string> sent = new List<string>();

	internal static void Add(string entry)
	{
		// Re-subscribing each time keeps exactly one handler, also after the loop was reset.
		PlayerLoop.onFrame -= Tick;
		PlayerLoop.onFrame += Tick;
		queue.Add(entry);
	}

	/// <summary>Sends all queued events now.</summary>
	public static void ForceSubmit()
	{
		sinceSubmit = 0f;
		foreach (string entry in queue)
		{
			PlayerLoop.Print("ga", entry);
			sent.Add(entry);
		}
		queue.Clear();
	}

	/// <summary>Empties the queue and the sent list and sets the interval back to 10.</summary>
	public static void Clear()
	{
		queue.Clear();
		sent.Clear();
		sinceSubmit = 0f;
		GA.SettingsGA.SubmitInterval = 10;
	}

	private static void Tick()
	{
		sinceSubmit += Time.deltaTime;
		if (sinceSubmit >= GA.SettingsGA.SubmitInterval)
		{
			ForceSubmit();
		}
	}
}
