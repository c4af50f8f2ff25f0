// Stand-in for the AdColony video-advert plug-in (an ad service, not rebuilt): no advert is ever
// available, and its callbacks never fire by themselves.
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool adShown);
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;
	public static void Configure(string version, string appId, params string[] zoneIds) { }
	public static bool IsV4VCAvailable(string zoneId) { return false; }
	public static void ShowV4VC(bool popup, string zoneId) { Debug.Log("AdColony: no advert available"); }
}
