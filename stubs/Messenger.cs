// Stand-in for the Messenger event library: listeners by event name, each Invoke calling every
// listener of that name.
using System;
using System.Collections.Generic;

public static class Messenger {
	static Dictionary<string, Action> listeners = new Dictionary<string, Action>();

	public static void AddListener(string eventType, Action handler) {
		Action current;
		listeners.TryGetValue(eventType, out current);
		listeners[eventType] = current + handler;
	}
	/// <summary>
	/// Removing a listener under an event name that has none is silently ignored in this stub,
	/// unlike the Messenger library, which throws.
	/// </summary>
	public static void RemoveListener(string eventType, Action handler) {
		Action current;
		if (listeners.TryGetValue(eventType, out current)) listeners[eventType] = current - handler;
	}
	public static void Invoke(string eventType) {
		Action current;
		if (listeners.TryGetValue(eventType, out current) && current != null) current();
	}
}

public static class Messenger<T> {
	static Dictionary<string, Action<T>> listeners = new Dictionary<string, Action<T>>();

	public static void AddListener(string eventType, Action<T> handler) {
		Action<T> current;
		listeners.TryGetValue(eventType, out current);
		listeners[eventType] = current + handler;
	}
	public static void RemoveListener(string eventType, Action<T> handler) {
		Action<T> current;
		if (listeners.TryGetValue(eventType, out current)) listeners[eventType] = current - handler;
	}
	public static void Invoke(string eventType, T arg) {
		Action<T> current;
		if (listeners.TryGetValue(eventType, out current) && current != null) current(arg);
	}
}
