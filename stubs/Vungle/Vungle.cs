// Stand-in for the Vungle video-advert plug-in (an ad service, not rebuilt): no advert is ever
// available, and its events never fire by themselves.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action onAdStartedEvent, onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static void init(string androidAppId, string iosAppId) { }
	public static bool isAdvertAvailable() { return false; }
	public static void displayAdvert(bool showCloseButton) { Debug.Log("Vungle: no advert available"); }
	public static void displayIncentivizedAdvert(bool showCloseButton, string user) { Debug.Log("Vungle: no advert available"); }
}
