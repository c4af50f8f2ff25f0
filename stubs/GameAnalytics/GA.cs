// Stand-in for the GameAnalytics plug-in (an analytics service, not rebuilt): logs the events.
using UnityEngine;

public class GA_Design
{
	public void NewEvent(string eventName) { Debug.Log("[GA] " + eventName); }
	public void NewEvent(string eventName, float value) { Debug.Log("[GA] " + eventName + " " + value); }
}
public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount) { Debug.Log("[GA] " + eventName + " " + currency + " " + amount); }
}
public class GA_API
{
	public GA_Design Design = new GA_Design();
	public GA_Business Business = new GA_Business();
}
public static class GA
{
	public static GA_API API { get; } = new GA_API();
}
public static class GA_Queue
{
	/// <summary>
	/// Does nothing here; GameAnalytics's version submits queued events at once.
	/// </summary>
	public static void ForceSubmit() { }
}
