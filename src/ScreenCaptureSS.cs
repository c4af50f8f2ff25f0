/*
 * Runs the screenshot substate: it freezes game time, hands the main camera to orbit dragging,
 * captures the screen to a PNG file and shows it, then lets the player save it to the gallery or
 * post it to Twitter or Facebook. TakeScreenShot starts StartScreenShot, which hides the NGUI_2
 * camera, writes the file, waits, loads it as a texture and passes it to textureLoaded, which
 * sizes the display and opens saveMenu. The uploads and the gallery save read the file back from
 * persistentDataPath under currentScreenName. isUploading and Managers.MM.SetUploading track a
 * post in flight; OnDeactivate restores the camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;	// Added for a list
using UnityEngine;
using System.Linq;


public class ScreenCaptureSS : GameState {
    // Display ss
    public Renderer screenshotDisplay;
    /// <summary>
    /// Shown by textureLoaded; whether it is active decides what the back button does.
    /// </summary>
    public GameObject saveMenu;

    public int secondsTillCapture = 0;
    private Texture2D tex;
    private string nameBase = "GravityLabScreen";
    private string currentScreenName;
	
	private string pathToImage = string.Empty;
	
	/// <summary>
	/// Camera position saved on activation so OnDeactivate can undo the orbit dragging.
	/// </summary>
	private Vector3 startPosition;
	
	/// <summary>
	/// Set by PostImageToTwitter and cleared by the Twitter and Facebook result callbacks;
	/// StartTwitterUpload does not post while it is set.
	/// </summary>
	private bool isUploading = false;
	
	
	private string _userId;
	private bool _canUserUseFacebookComposer;
	/// <summary>
	/// Refreshed from the session permissions whenever a Facebook session opens or is reauthorized.
	/// </summary>
	private bool _hasPublishPermission;
	private bool _hasPublishActions;

	private bool hasBeenInitalized = false;
	private bool hasAuthenticated = false;
	
	
	private void completionHandler( string error, object result )
	{
	    Managers.MM.SetUploading(false);
	    if( error != null )
	    {
	        Debug.LogError( error );
	    }
	    else
	    {
	        Prime31.Utils.logObject( result );
	    }
	}


    #region LifeCycle Events
	
	/// <summary>
	/// Runs once per object, so the plugin event handlers are added only once; Twitter is logged
	/// out first, so the first post in a run goes through the login dialog.
	/// </summary>
	public void Start() {
		TwitterAndroid.logout();
		InitTwitter();
		InitFacebook();
	}

    public override void OnActivate() {
		// With time frozen, every timed wait in this class counts Time.realtimeSinceStartup, since
		// WaitForSeconds would not advance.
		Time.timeScale = 0;	
		
		startPosition = Camera.main.transform.position;			
		Camera.main.GetComponent<TBDragOrbit>().enabled = true;
		
		// The first visit goes to the tutorial substate and returns before the capture GUI is set;
		// that GUI appears on a later activation.
		if (!Managers.Persistence.HasShownScreenCapTut)
		{
			Managers.Persistence.HasShownScreenCapTut = true;
			Managers.Level.SetTutorialIndexs(18, 18);
			Managers.Game.SetSubState(typeof (TutorialMenuSS));
			return;
		}

		Time.timeScale = 0;	
		
		Managers.GUIM.SetState(typeof (ScreenCaptureGUIState));
		
		saveMenu.SetActive(false);
		
		Managers.GUIM.SetBackButton(true);
		
		// The name is fixed, so every capture replaces the previous file.
		currentScreenName = nameBase + ".png";
		
        // hasBeenInitalized makes the plugin setup run only on the first activation that gets past
        // the tutorial check.
        if (!hasBeenInitalized)
        {
			TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
			FacebookAndroid.init(true);
	        FacebookAndroid.setSessionLoginBehavior(FacebookSessionLoginBehavior.SSOOnly);
        }

        hasBeenInitalized = true;
    }

    public override void OnUpdate() {
		
    }

    public override void OnDeactivate() {
		
		Managers.GUIM.SetBackButton(false);
		
		// Restores the saved position and resets rotation to zero before turning the orbit control
		// off.
		Camera.main.transform.position = startPosition;
		Camera.main.transform.eulerAngles = Vector3.zero;		
		Camera.main.GetComponent<TBDragOrbit>().enabled = false;
			
	}

    #endregion
	

    #region Button Events
	/// <summary>
	/// asks whether to save the screenshot to the device
	/// </summary>
	public void SaveToDevice() {
		Managers.GUIM.SetShowYesDialog(true, "save to device?", "would you like to save the screenshot to your device?", "ConfirmSaveToDevice");
	}

    public void SaveScreenshotToAlbum() {
		EtceteraAndroid.saveImageToGallery(Application.persistentDataPath + "/" + currentScreenName, currentScreenName);
	}
	
    // TWITTER EVENTS
	public void InitTwitter() {
		TwitterManager.loginSucceededEvent += OnTwitterLoginIOS;

		TwitterManager.requestDidFinishEvent += OnPostedOnTwitter;
		TwitterManager.requestDidFailEvent += OnPostOnTwitterFailed;

			
	}
	
	public void CleanUpTwitter()
	{
		TwitterManager.loginSucceededEvent -= OnTwitterLoginIOS;

		TwitterManager.requestDidFinishEvent -= OnPostedOnTwitter;
		TwitterManager.requestDidFailEvent -= OnPostOnTwitterFailed;
	}
	
	public void OnApplicationQuit()
	{
		CleanUpTwitter();
	}

	/// <summary>
	/// A successful login posts straight away, finishing the upload that StartTwitterUpload began
	/// with the login dialog.
	/// </summary>
	public void OnTwitterLoginIOS( string username )
	{
		print("LOGED IN TO TWITTER " + username);
		PostImageToTwitter();
	}

	public void PostImageToTwitter()
	{
		print("POST IMAGE TO TWITTER");
		
		Managers.MM.SetUploading(true);
		
		
		string pathToScreen = Application.persistentDataPath + "/" + currentScreenName;

		var bytes = System.IO.File.ReadAllBytes( pathToScreen );
		TwitterAndroid.postStatusUpdate( "Gravity Lab!", bytes );
		Managers.MM.SetUploading(false);
		isUploading = true;
	}


	public void OnPostedOnTwitter( object result )
	{
		print("TWITTER POST SUCCESED");
		
		Managers.MM.SetUploading(false);
		
		Managers.GUIM.SetShowYesDialog(true, "upload complete", "succesfully uploaded to twitter!", "TwitterUploadComplete");
		
		isUploading = false;
	}


	public void OnPostOnTwitterFailed( string str )
	{
		print("TWITTER POS FAIL");

		Managers.MM.SetUploading(false);
		
		isUploading = false;
		EtceteraAndroid.showAlert( "Upload Fail", "Failed to upload. Please try again.", "OK" );


	}
	
	public void UploadToTwitter()
	{
		StartCoroutine(StartTwitterUpload());
	}
	
	public IEnumerator StartTwitterUpload()
	{
		// A 0.1 second real-time pause, polled each frame because timeScale is 0.
		float pauseEndTime = Time.realtimeSinceStartup + 0.1f;
		while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0; 
		}

		bool isLoggedIn = TwitterAndroid.isLoggedIn();

		print("POST TO TWIT " + isLoggedIn);
		// Logged in and idle posts; not logged in opens the login dialog, and OnTwitterLoginIOS
		// then posts the image; an upload still pending does nothing.
		if( isLoggedIn && !isUploading )
		{
			PostImageToTwitter();
		}
		else if( !isLoggedIn )
		{
			hasAuthenticated = true;
			print("TRY LOGIN");
			TwitterAndroid.showLoginDialog();
		}
		
		
		
		
	}
	
    // FACEBOOK EVENTS
	public void InitFacebook() {
		FacebookManager.graphRequestCompletedEvent += result =>
		{
			Prime31.Utils.logObject( result );
		};
		
		FacebookManager.sessionOpenedEvent += () =>
		{
			_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
			_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
		};
		
		FacebookManager.reauthorizationSucceededEvent += () =>
		{
			_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
			_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
		};
	}
		
	/// <summary>
	/// Only a valid session that already holds publish_actions posts; the other branches ask for
	/// permissions or log in without posting.
	/// </summary>
	public void UploadToFacebook()
	{
		// you have to ask for the publish_actions permissions if you want to open graps or use postImage or postToFeed
		bool sessionValid = FacebookAndroid.isSessionValid();
		if( sessionValid && FacebookAndroid.getSessionPermissions().Contains( "publish_actions" ) )
		{
			Managers.MM.SetUploading(true);
			
			PostImageToFacebook();
		}
		else if( sessionValid )
		{
			var permissions = new string[] { "publish_actions", "publish_stream" };
			FacebookAndroid.reauthorizeWithPublishPermissions( permissions, FacebookSessionDefaultAudience.Friends );
		}
		else // facebook does not not have session
		{
			FacebookAndroid.login();
		}
	}
	
	public void PostImageToFacebook()
	{

		string pathToScreen = Application.persistentDataPath + "/" + currentScreenName;
		// Returns without posting if no capture has been written yet.
		if( !System.IO.File.Exists( pathToScreen ) )
		{
			Debug.LogError( "there is no screenshot avaialable at path: " + pathToScreen );
			return;
		}
		
		var bytes = System.IO.File.ReadAllBytes( pathToScreen );
		Facebook.instance.postImage( bytes, "https://www.facebook.com/example-page", OnPostedOnFacebook );
	}
	
	/// <summary>
	/// Called on both success and failure; either way it clears isUploading and the uploading
	/// indicator.
	/// </summary>
	public void OnPostedOnFacebook( string error, object result )
	{
        print("Facebook POST SUCCESED " + error);
		print("Facebook POST " + result);

		if (error != null) 
		{
			Debug.LogError(error);
			EtceteraAndroid.showAlert( "Upload Fail", "Failed to upload. Please try again.", "OK" );
		}
		else 
		{
			Managers.GUIM.SetShowYesDialog(true, "upload complete", "succesfully uploaded to facebook!", "FacebookUploadComplete");
			Prime31.Utils.logObject(result);
		}
		
		isUploading = false;
		
		Managers.MM.SetUploading(false);
		
		
	}
	
	
	public void TakeScreenShot()
	{
		StartCoroutine(StartScreenShot());
	}
	
	private void OnScreenShotComplete(object error) {
		
	    NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI_2")).enabled = true;

	    EtceteraAndroid.textureFromFileAtPath("file://" + pathToImage);
	}
	
	public IEnumerator StartScreenShot()
	{
		float pauseEndTime = Time.realtimeSinceStartup + 0.1f;
		while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0; 
		}


		string pathToImage = string.Empty;
		// Mobile builds read the capture from persistentDataPath, where
		// Application.CaptureScreenshot writes a relative file name on those platforms.
		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			pathToImage = Application.persistentDataPath + "/" + currentScreenName;
		}
		else
		{
			// note: paths are different on OSX
			pathToImage = Application.streamingAssetsPath + "/" + currentScreenName;
		}
		



		// Hide the UI camera.
	    NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI_2")).enabled = false;
		
		// Deleting the old file keeps the later load from picking up a previous capture.
		if (System.IO.File.Exists( pathToImage )) {
	         System.IO.File.Delete(pathToImage);
	    }
	
	          	
		// The capture is written after the frame renders, without the hidden NGUI_2 layer; the 5.1
		// second real-time wait gives the file time to appear before it is read.
		Application.CaptureScreenshot(currentScreenName);
		pauseEndTime = Time.realtimeSinceStartup + 5.1f;
		while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0; 
		}
		
		print("TEXTURE FROM PATH");
		var tex = EtceteraAndroid.textureFromFileAtPath(pathToImage);
		
		yield return new WaitForEndOfFrame();
		
		print("TEXTURE LOAD");
		textureLoaded(tex);
		
	    NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI_2")).enabled = true;
	}
	
	//===============================================================
	/////	TEXTURE LOADING
	//===============================================================
	
	public void textureLoadFailed( string error )
	{
	}
	
	
	/// <summary>
	/// Widens the display to the screen aspect: on a 1280 by 720 screen the aspect is about 1.78,
	/// so a local height of 2 gives a width of about 3.56; the ScreenBoarder widget gets the same
	/// ratio from its own height.
	/// </summary>
	public void textureLoaded( Texture2D texture )
	{
		print("TEXTURE LOADED");
		screenshotDisplay.material.mainTexture = texture;
		
		float aspect = (float)Screen.width / Screen.height; // get aspect ratio
		print("ASPECT " + aspect);
		
		Vector3 tempScale = screenshotDisplay.transform.localScale;
		tempScale.x = aspect * tempScale.y;
		screenshotDisplay.transform.localScale = tempScale;
	
		tempScale.y = guiState.GUISC.mWidgets["ScreenBoarder"].transform.localScale.y;
		tempScale.x = aspect * tempScale.y;
		guiState.GUISC.mWidgets["ScreenBoarder"].transform.localScale = tempScale;
		
		guiState.GUISC.mWidgets["TakePicture"].gameObject.SetActive(false);
		
		saveMenu.SetActive(true);
	}
	
    #endregion
	/// <summary>
	/// Backs the button pressed. // On android - back button press
	/// </summary>
	private void BackButtonPressed()
    {
        // Back first closes the save menu and brings back the TakePicture button; with the menu
        // closed it returns to the pause substate.
        if (saveMenu.activeSelf)
		{
			saveMenu.SetActive(false);
			guiState.GUISC.mWidgets["TakePicture"].gameObject.SetActive(true);
		}
        else 
		{
			Managers.Game.SetSubState(typeof(PauseSS));
		}
    }
}
