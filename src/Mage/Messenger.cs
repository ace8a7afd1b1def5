/*
 * A static event bus in which each event name maps to one combined delegate. A broadcast calls it
 * only if that delegate is exactly the Action type asked for.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The app's event bus: listeners by event name.
/// </summary>
public static class Messenger
{
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener<T>(string eventType, Action<T> handler)
	{
		// Combining handlers of different Action types throws, so each name keeps one signature.
		eventTable[eventType] = Delegate.Combine(eventTable.SafeGet(eventType, null), handler);
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		var listeners = eventTable.SafeGet(eventType, null) as Action<T>;
		if (listeners != null)
		{
			listeners(arg1);
		}
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		var listeners = eventTable.SafeGet(eventType, null) as Action<T, U>;
		if (listeners != null)
		{
			listeners(arg1, arg2);
		}
	}
}
