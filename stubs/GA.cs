// Stand-in for the GA analytics service. Design events are logged and kept in Events for a test to
// read; nothing is sent anywhere.
using System.Collections.Generic;

public static class GA
{
    public static readonly GA_API API = new GA_API();
}

public sealed class GA_API
{
    public readonly GA_Design Design = new GA_Design();
}

public sealed class GA_Design
{
    /// <summary>Each event's name with its value, or null for an event sent without one.</summary>
    public readonly List<KeyValuePair<string, float?>> Events = new List<KeyValuePair<string, float?>>();

    public void NewEvent(string eventName) { Add(eventName, null); }
    public void NewEvent(string eventName, float eventValue) { Add(eventName, eventValue); }

    void Add(string eventName, float? value)
    {
        Events.Add(new KeyValuePair<string, float?>(eventName, value));
        UnityEngine.Debug.Log("GA: " + eventName + (value.HasValue ? " " + value : ""));
    }
}
