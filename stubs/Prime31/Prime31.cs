// Stand-in for the Prime31 plug-ins (sign-in services and device dialogs, not rebuilt):
// PlayGameServices, EtceteraAndroid, TwitterAndroid/TwitterManager, FacebookAndroid/FacebookManager/
// Facebook and Prime31.Utils. Nobody is ever signed in: log-in dialogs log that nobody logged in and
// no event fires; alerts and review prompts are logged; a saved image is copied into a gallery
// folder under the data path; a texture read from a file is a placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum GPGLeaderboardTimeScope { TODAY, THIS_WEEK, ALL_TIME }

public static class PlayGameServices
{
	public static void enableDebugLog(bool enable) { }
	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadata, bool pauseUnityWhileShowingFullScreenViews) { }
	public static bool isSignedIn() { return false; }
	public static void authenticate() { Debug.Log("PlayGameServices: sign-in is not available; not signed in"); }
	public static void showAchievements() { Debug.Log("PlayGameServices: not signed in"); }
	public static void showLeaderboards() { Debug.Log("PlayGameServices: not signed in"); }
	public static void showLeaderboard(string id, GPGLeaderboardTimeScope scope) { Debug.Log("PlayGameServices: not signed in"); }
	public static void submitScore(string leaderboardId, long score) { Debug.Log("PlayGameServices: not signed in; score " + score + " not submitted"); }
}

public static class EtceteraAndroid
{
	public static string GalleryPath { get { return Path.Combine(Application.persistentDataPath, "Gallery"); } }
	/// <summary>
	/// Logs the prompt at every call and ignores the launch and hour counts, whereas Prime31 shows
	/// it only once those counts are reached.
	/// </summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("Review prompt: " + title + " - " + message);
	}
	public static void showAlert(string title, string message, string button) { Debug.Log("Alert: " + title + " - " + message + " [" + button + "]"); }
	/// <summary>Copies the image file into the gallery folder under the data path.</summary>
	public static bool saveImageToGallery(string pathToPhoto, string title)
	{
		Directory.CreateDirectory(GalleryPath);
		if (!File.Exists(pathToPhoto)) { Debug.LogError("saveImageToGallery: no file " + pathToPhoto); return false; }
		File.Copy(pathToPhoto, Path.Combine(GalleryPath, Path.GetFileName(title.EndsWith(".png") ? title : title + ".png")), true);
		return true;
	}
	public static Texture2D textureFromFileAtPath(string path)
	{
		return File.Exists(path) ? new Texture2D(Screen.width, Screen.height) { name = Path.GetFileName(path) } : null;
	}
}

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent, requestDidFailEvent;
	public static event Action<object> requestDidFinishEvent;
}

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret) { }
	public static bool isLoggedIn() { return false; }
	public static void logout() { }
	public static void showLoginDialog() { Debug.Log("Twitter: log-in is not available; nobody logged in"); }
	public static void postStatusUpdate(string status, byte[] image) { Debug.Log("Twitter: not logged in; nothing posted"); }
}

public enum FacebookSessionLoginBehavior { SSOWithFallback, SSOOnly, SuppressSSO }
public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

public static class FacebookManager
{
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action sessionOpenedEvent, reauthorizationSucceededEvent;
}

public static class FacebookAndroid
{
	public static void init(bool printDebug) { }
	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior b) { }
	public static bool isSessionValid() { return false; }
	public static List<object> getSessionPermissions() { return new List<object>(); }
	public static void login() { Debug.Log("Facebook: log-in is not available; nobody logged in"); }
	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience) { Debug.Log("Facebook: not logged in"); }
}

public class Facebook
{
	public static Facebook instance { get; } = new Facebook();
	/// <summary>
	/// The completion handler is never called in this stub, whereas Prime31 calls it when the post
	/// finishes or fails.
	/// </summary>
	public void postImage(byte[] image, string message, Action<string, object> completionHandler) { Debug.Log("Facebook: not logged in; nothing posted"); }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object o) { Debug.Log(o == null ? "null" : o.ToString()); }
	}
}
