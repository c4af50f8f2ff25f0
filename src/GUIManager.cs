/*
 * Drives the game's 2D interface from one component: the loading screen, HUD panels for money,
 * stars, timer and header, the navigation buttons, and the modal unlock, yes/no and OK dialogs.
 * Most panels are shown or hidden by sending StartGUIIntro or StartGUIOutro to their GameObjects,
 * and showing usually activates the object first. A StateController added in Awake holds the
 * current GUIState, which receives outro messages and the dialog callback names. Dialogs store the
 * time scale and the game-input flag before pausing and restore them when answered, so each show
 * call must be followed by its matching answer method. Money changes are animated by tweening the
 * updateMoney property, whose setter updates the label and plays a pitched coin sound.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using PathologicalGames;


/// Class that manages the in-game Graphical user interface elements. 
/// This includes the loading screen, unlock dialog, and the 'HUD'.
[AddComponentMenu("Managers/GUIManager")]

public class GUIManager : MonoBehaviour
{
	public Camera              Camera2D;
	public Transform           timerPanel;

	public UILabel			   timerText;
	private int timerVal;

	public GUIStateController  moneyPanel;

	public Transform	       starsPanel;
	public UILabel	   		   currentStarsText;
    
	public Transform	    	   loadingScreen;

	public GUIStateController      yesNoPopUp;
	public UILabel				   yesNoPopUpText;
	public UILabel				   yesNoPopUpHeader;

	public Transform		   backButton;
	public Transform		   forwardButton;
	public GUIStateController   unlockDialog;
	public GameObject          headerHolder;
	public UILabel             headerLabel;
	public UISlicedSprite 	   headerBG;
	
	public UILabel totalStars;
	public Transform			aimCursor;
	public UIAnimateObject 		mainMenuLogo;
	
	public GUIStateController[] UIObjects2d;
	
	private float activeTopPanelPosY;
	private float activeBotPanelPosY;


	/// <summary>
	/// True while the loading screen counts as shown; SetLoadingScreen acts only when the requested
	/// state differs from this, so repeated calls do nothing.
	/// </summary>
	private bool isLoadingScreenActive;
	public UILabel		fpsSprite;
	public RobotMenuSpawnPoint[] RobotSpawnPoints;
	
	private StateController stateController;
	public GUIStateController loadingSController;
	public GUIStateController acheivementPanel;
	
	/// <summary>
	/// Time scale and input flag captured when a dialog opens and restored when it is answered; the
	/// unlock and yes/no dialogs share them, so opening a second dialog before answering the first
	/// overwrites the values to be restored.
	/// </summary>
	private float lastTimeScale;
	private bool lastAllowGameInput;

	public int currentStoreInventoryDBIndex=1;
	
	/// <summary>
	/// Authored width of the loading bar, read on the first SetLoadingBarScale call; 0 means it has
	/// not been captured yet.
	/// </summary>
	private float loadingBarBaseSize = 0;

	public WorldPageIndicator worldPage;
	
	public Sprite[] unlockSprites;

	
	public GUIStateController	missileTimer;
	/// <summary>
	/// Names of the methods sent via SendMessage when a dialog is answered yes or no; the show
	/// methods replace them.
	/// </summary>
	private string				yesCallback="YesButtonPressed";
	private string				noCallback="NoButtonPressed";


	private float gainMoneyPitch=0.0f;
	
	/// <summary>
	/// Set while an OK dialog from SetShowYesDialog is open, so further opens are ignored; either
	/// answer method clears it.
	/// </summary>
	private bool isYesNoActive=false;
	
	
	private float _updateMoney;	
	/// <summary>
	/// Tween target for the money counter: UpdateMoneyHeaderTween has Go animate this property by
	/// name.
	/// </summary>
	[MethodToAnimate]
	public float updateMoney
	{
		get { return _updateMoney; }
	    set
	    {
			// Only whole-number changes update the label and play a coin, so a tween moving by
			// fractions does not sound on every frame.
			if ((int)_updateMoney == (int)value)
				return;
			
			_updateMoney = value;

			/* Adjust the sound pitch to the amount of monely gained*/
			gainMoneyPitch = 1.0f + Mathf.Abs(value-Managers.MM.PreviousMoney)*0.0008f;
			// Pitch rises with the distance from the previous balance: 1000 above it gives 1 +
			// 1000 × 0.0008 = 1.8.
			MasterAudio.PlaySoundAndForget(Managers.Audio.getCoinSFX.name, 0.2f,gainMoneyPitch);
			
			moneyPanel.mLabels["Money"].text = _updateMoney.ToString("n0");
	  }
	}
	
	void Awake()
	{
		// The state machine exists only after Awake, so State, PrevState and SetState must not be
		// used before then.
		stateController = gameObject.AddComponent<StateController>();

		// Starts with the loading screen marked as shown, so the first SetLoadingScreen(false)
		// plays the reveal.
		InitalLoadingScreen();

		// Active during Awake and switched off in Start, so the panel is hidden until SetShowMoney
		// shows it.
		moneyPanel.gameObject.SetActive(true);
	}

	void Start()
	{
		moneyPanel.gameObject.SetActive(false);
	}
	
	
	public GUIState State
	{
		// The as cast yields null when the current state is not a GUIState.
		get { return stateController.State as GUIState; }
	}
	
	public GUIState PrevState
	{
		get { return stateController.PrevState as GUIState; }
	}

	
	public void SetState(System.Type newState)
	{
		stateController.SetState(newState);
	}
	
	public void SetState(GUIState newState)
	{
		stateController.SetState(newState);
	}
	
	public void SetLoadingScreenCirclePos(Vector3 pos)
	{
		// The position used is the robot's, projected through the 2D camera.
		pos = Managers.GUIM.Camera2D.WorldToScreenPoint(Managers.Robot.transform.position);
		Vector3 mCirPos = loadingSController.mWidgets["ShapeObj"].transform.position;
		mCirPos.x = pos.x;
		mCirPos.y = pos.y;
		
		loadingSController.mWidgets["ShapeObj"].transform.position = mCirPos;
	}
	
	public void InitalLoadingScreen()
	{
		isLoadingScreenActive = true;
		loadingSController.gameObject.SetActiveRecursively(true);
		// The shape overlay stays hidden while the loading screen is fully shown;
		// SetLoadingScreen(false) reactivates it for the reveal.
		loadingSController.mWidgets["ShapeObj"].gameObject.SetActive(false);
		
	}
	
	public void SetLoadingScreen(bool show)
	{
		
		if (show && !isLoadingScreenActive) 
		{
			if (stateController != null) 
			{
				// Lets the current GUI state hide its panels before the loading screen covers
				// them.
				State.SendMessage("StartGUIOutro", SendMessageOptions.DontRequireReceiver);
			}
			Managers.Audio.StopBGLoop(Managers.Audio.slowMoSFX);
			isLoadingScreenActive = true;

			loadingSController.gameObject.SetActive(true);
			loadingSController.gameObject.SendMessage("StartGUIIntro");

			// Resets bar width and robot head before progress updates arrive; the first call also
			// records the bar's authored width.
			SetLoadingBarScale(0);
			SetRobotLoading(0.0f);

			// Shrinks the shape to nothing in 0.3 s, independent of time scale so it still runs
			// while paused, then ShowLoadingComplete hides it.
			Go.to(loadingSController.mWidgets["ShapeObj"].transform,0.3f,
			      new GoTweenConfig()
				  .scale(new Vector3(0,0,0.01f),false)
				.setEaseType(GoEaseType.Linear)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
				.onComplete(c => {ShowLoadingComplete();})
				);
			
		}
		else if (!show && isLoadingScreenActive)
		{
			// Reveal: the shape is shown again and grown back to full size over 0.5 s, also
			// independent of time scale.
			loadingSController.mWidgets["ShapeObj"].gameObject.SetActive(true);
			isLoadingScreenActive = false;
			loadingSController.gameObject.SendMessage("StartGUIOutro");
			Go.to(loadingSController.mWidgets["ShapeObj"].transform,0.5f,
			      new GoTweenConfig()
				.scale(new Vector3(1.0f,1.0f,1.0f),false)
				.setEaseType(GoEaseType.CircInOut)
				.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
				);
			
		}
	}
	
	public void SetLoadingBarScale(float scl)
	{
		// Does nothing when the loading screen has no LoadingBar widget.
		if (loadingSController.mWidgets.ContainsKey("LoadingBar"))
		{
			
			// Reads the width before overwriting it, so the first call keeps the authored width
			// even when scl is 0.
			if (loadingBarBaseSize == 0)
				loadingBarBaseSize = loadingSController.mWidgets["LoadingBar"].transform.localScale.x;
			
			Vector3 newSize = loadingSController.mWidgets["LoadingBar"].transform.localScale;
			// Only x changes, and scl is an absolute width rather than a fraction;
			// UpdateLoadingScreen multiplies by the base width.
			newSize.x = scl;
			loadingSController.mWidgets["LoadingBar"].transform.localScale = newSize;
		}
	}

	public void SetRobotLoading(float posy)
	{
		if (loadingSController.mWidgets.ContainsKey("RobotHead"))
		{
			
			
			Vector3 pos = loadingSController.mWidgets["RobotHead"].transform.localPosition;
			// posy is an absolute local y; UpdateLoadingScreen passes progress × 115.
			pos.y = posy;
			loadingSController.mWidgets["RobotHead"].transform.localPosition = pos;
			
		}
	}
	
	public void UpdateLoadingScreen()
	{
		// XML and scene loading weigh equally: with XML at 1.0 and scene at 0.4, curPerc is 0.7,
		// giving a bar 0.7 of the base width and a head at y 80.5.
		float curPerc =  (Globals.percentLoadedXML*0.5f + Globals.percentLoadedScene*0.5f);
		// If the base width has not been captured yet, this call passes 0 but records it, so the
		// bar is sized correctly from the next update.
		SetLoadingBarScale(curPerc*loadingBarBaseSize);
		SetRobotLoading(curPerc*115.0f);
	}


	public void ShowLoadingComplete()
	{
		loadingSController.mWidgets["ShapeObj"].gameObject.SetActive(false);
	}
	
	public void SetShowWorldPages(bool show)
	{
		// The intro plays only when the indicator is inactive, so repeated shows don't restart it;
		// the page is refreshed after activation.
		if (show && !worldPage.gameObject.activeSelf)
		{
			worldPage.gameObject.SetActive(true);
			worldPage.gameObject.BroadcastMessage("StartGUIIntro");
			worldPage.UpdatePage();
		}
		else if (!show)
			worldPage.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	
	public void UpdateWorldPages()
	{
		worldPage.UpdatePage();
	}



	public void HideTimer()
	{
		// Stops the timer's tweens first so a pending shrink cannot fire TimerOutroComplete later.
		Go.killAllTweensWithTarget(timerText.transform.parent);
		timerPanel.gameObject.SetActive(false);
	}

	public void SetShowTimer(bool show,int val)
	{
		if (show)
		{
			timerPanel.gameObject.SetActive(true);
			timerText.text = ""+val;
			// Kills a running punch or shrink and resets the scale, so each new value punches from
			// normal size instead of compounding.
			Go.killAllTweensWithTarget(timerText.transform.parent);
			timerText.transform.parent.localScale = Vector3.one;
			//NOTE THIS IS HACKED FOR THE TIMER TO WORK AS A PARENT!
			Go.to(timerText.transform.parent,0.9f,new GoTweenConfig()
				.scale(new Vector3(1.4f,1.3f,1.3f),false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.setDelay(0.0f).setEaseType(GoEaseType.Punch));
		}
		else
		{
			Go.killAllTweensWithTarget(timerText.transform.parent);
			// Shrinks the timer to 0.3 over 0.3 s, then TimerOutroComplete deactivates the panel.
			Go.to(timerText.transform.parent,0.3f,new GoTweenConfig()
					.scale(new Vector3(0.3f,0.3f,0.3f),false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.setDelay(0.0f)
					.onComplete( c => {TimerOutroComplete(); } )
			      .setEaseType(GoEaseType.BackIn));
			
		}
	}
	
	void TimerOutroComplete()
	{
		timerPanel.gameObject.SetActive(false);
	}

	
	
	public void SetForwardButton(bool show)
	{
		if (show)
		{
			forwardButton.gameObject.SetActive(true);
			// Without options BroadcastMessage requires a receiver and logs an error if none
			// exists; the outro branch allows none.
			forwardButton.gameObject.BroadcastMessage("StartGUIIntro");
			
		}	
		else
		{
			forwardButton.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public void SetBackButton(bool show)
	{
		if (show)
		{
			backButton.gameObject.SetActive(true);
			backButton.gameObject.BroadcastMessage("StartGUIIntro");
		}	
		else
		{
			backButton.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public void SetBackButtonInstant(bool show)
	{
			// Shows or hides the back button at once, without the intro or outro animation.
			backButton.gameObject.SetActive(show);
		
	}
	
	/// <summary>
	/// Called by iTween's oncomplete from ShowFlyingText with the finished label's GameObject.
	/// </summary>
	public void DestroyFont(GameObject go)
	{
		Destroy(go);
	}
	
	public void UpdateHeaderStats()
	{
		// Skips the update when the Money label has been destroyed or left unset.
		if (moneyPanel.mLabels["Money"])
		{
			moneyPanel.mLabels["Money"].text = Managers.MM.Money.ToString("n0");
		}

	}
	
	public void SetShowMoney(bool show,bool animate = false)
	{
		
		if (show)
		{
			// Animated mode counts up from the previous balance; otherwise the label jumps
			// straight to the current balance.
			if (animate)
				UpdateMoneyHeaderTween();
			else
				UpdateHeaderStats();
			// The intro plays only if the panel was hidden, so showing it again while visible
			// doesn't restart the animation.
			if (!moneyPanel.gameObject.activeSelf)
			{
				moneyPanel.gameObject.SetActive(true);
				moneyPanel.gameObject.BroadcastMessage("StartGUIIntro");
			}
		}
		else
		{
			moneyPanel.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	public void UpdateMoneyHeaderTween()
	{
	
		// Starting from the previous balance makes the tween count up; this assignment itself
		// plays a coin sound unless the whole-number value is unchanged.
		updateMoney = Managers.MM.PreviousMoney;
		// Runs alongside the tween and shows the gain label at 0.3 s, before the count starts at
		// 0.5 s.
		StartCoroutine("ShowMoneyGain");
		
		// Counts updateMoney to the current balance over 2 s after a 0.5 s delay, driving the
		// setter each frame.
		Go.to(this,2.0f,new GoTweenConfig()
				.floatProp("updateMoney",Managers.MM.Money,false)
		      .setEaseType(GoEaseType.QuadInOut)
		      .setDelay(0.5f));
	}
	
	public void StopMoneyGainAnim()
	{
		// Kills every Go tween on this component, which stops the money count where it is.
		Go.killAllTweensWithTarget(this);
	}
	
	public IEnumerator ShowMoneyGain()
	{
		yield return new WaitForSeconds(0.3f);
		// A balance rising from 2000 to 3500 shows +1,500; the n0 format adds group separators for
		// the current culture.
		moneyPanel.mLabels["MoneyGain"].text = 
			"+"+
				(Managers.MM.Money-Managers.MM.PreviousMoney).ToString("n0");
		moneyPanel.mLabels["MoneyGain"].gameObject.SetActive(true);
		moneyPanel.mLabels["MoneyGain"].gameObject.SendMessage("StartGUIIntro");
		// The label stays up 1.3 s, so it leaves at about 1.6 s while the count runs until 2.5 s.
		yield return new WaitForSeconds(1.3f);
		moneyPanel.mLabels["MoneyGain"].gameObject.SendMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		
	}

	public void StartMissileTimer()
	{
		missileTimer.gameObject.SetActive(true);
		missileTimer.gameObject.BroadcastMessage("StartGUIIntro");
	}

	public void ResetMissileTimer()
	{
		// Broadcast without options, so some component under the missile timer must handle Reset.
		missileTimer.gameObject.BroadcastMessage("Reset");
	}

	public void EndMissileTimer()
	{
		missileTimer.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	

	// Overload arg version of below
	public void SetShowStars(bool show)
	{ SetShowStars(show,false); }

	// Overload arg version 2
	public void SetShowStars(bool show,bool totalStars)
	{
				
		// Refreshes the money text too, whichever branch runs.
		UpdateHeaderStats();
		if (show)
		{
			if (!starsPanel.gameObject.activeSelf)
			{
				starsPanel.gameObject.SetActive(true);
				starsPanel.gameObject.BroadcastMessage("StartGUIIntro");
			}
			// false shows the level's own star text, true the persisted Stars value.
			if (!totalStars)
			{
				currentStarsText.text = Managers.Level.GetStarCountText();
			}
			else 
			{
				currentStarsText.text = (Managers.Persistence.Stars) + "";
			}
			
		}
		
		if (!show)
			starsPanel.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void SetShowHeader(bool show, string txt)
	{
		if (show)
		{
			// show is true here, so the holder is always activated.
			headerHolder.SetActive(show);
			headerHolder.BroadcastMessage("StartGUIIntro",SendMessageOptions.DontRequireReceiver);
			
			headerLabel.text = txt;
		}
		else
		{
			headerHolder.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		}	
	}	
	
		
	public void SetShowUnlockDialog(bool show,Sprite headerSprite,string txt,string yesCB)
	{
		// Defaults the background tint to a light grey at 0.9 alpha.
		SetShowUnlockDialog(show,headerSprite,txt,yesCB,new Color(0.9f,0.9f,0.9f,0.9f));
		
	}
	/// <summary>
	/// Lowers time scale to 0 in steps: from 1.0 with 0.12 it drops to 0.88, 0.76, … 0.04, then to
	/// 0 on the ninth step.
	/// </summary>
	IEnumerator SetTimeScaleRamp(float amount)
	{
		while (Time.timeScale>0)
		{
			
			// Clamps the last step so timeScale never goes below 0.
			if (amount>Time.timeScale)
				Time.timeScale = 0;	
			else
				Time.timeScale -= amount;
			 // Waits on real time because scaled waits would stretch out as timeScale falls; each
			 // step lasts at least 0.01 s and one frame.
			 float pauseEndTime = Time.realtimeSinceStartup + 0.01f;
			 while (Time.realtimeSinceStartup < pauseEndTime)
			 {
				 yield return 0;
			 }
		}
	}
	
	public void SetShowUnlockDialog(bool show,Sprite headerSprite,string txt,string yesCB,Color color)
	{
		Managers.Audio.StopBGLoopInstant(Managers.Audio.slowMoSFX);

		// Saved before the ramp starts, so the answer methods restore the scale in effect when the
		// dialog opened.
		lastTimeScale = Time.timeScale;
		StartCoroutine(SetTimeScaleRamp(0.12f));
		lastAllowGameInput = Globals.allowGameInput;
		
		Globals.allowGameInput = false;
		AchievementTracker.isUnlockDiagActive = true;
		unlockDialog.gameObject.SetActive(show);
		unlockDialog.gameObject.BroadcastMessage("StartGUIIntro",SendMessageOptions.DontRequireReceiver);
		unlockDialog.mWidgets["No_Button"].gameObject.SetActive(true);
		unlockDialog.mWidgets["Yes_Button"].gameObject.SetActive(true);
		
		MasterAudio.PlaySoundAndForget("sfx_achievement2");
		
		unlockDialog.mUnitySprites["HeaderSprite"].sprite = headerSprite;
		unlockDialog.mSprites["BG"].color = color;
		// Only the yes callback is kept; NoUnlockDialog sends nothing.
		this.yesCallback = yesCB;
	}
	
	public void YesUnlockDialog()
	{
		Time.timeScale = lastTimeScale;
		
		Globals.allowGameInput = lastAllowGameInput;
		AchievementTracker.isUnlockDiagActive = false;
		// Unlike the yes/no dialog, the unlock callback goes to the game manager's state, not to
		// this manager's GUI state.
		Managers.Game.State.SendMessage(this.yesCallback,SendMessageOptions.DontRequireReceiver);
		unlockDialog.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	public void NoUnlockDialog()
	{
		Time.timeScale = lastTimeScale;
		Globals.allowGameInput = lastAllowGameInput;
		AchievementTracker.isUnlockDiagActive = false;
		unlockDialog.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	
	public void SetShowYesNoDialog(bool show,string txt)
	{
		// This short form only toggles the pop-up and sets its text; it neither pauses the game
		// nor changes buttons or callbacks.
		yesNoPopUp.gameObject.SetActive(show);
		yesNoPopUpText.text = txt;
	}
	
	public void SetShowYesNoDialog(bool show,string headerTxt, string txt, string yesCB, string noCB="NoButtonPressed")
	{
		lastTimeScale = Time.timeScale;
		// Pauses at once, unlike the unlock dialog's gradual ramp.
		Time.timeScale = 0.0f;
		lastAllowGameInput = Globals.allowGameInput;
		Globals.allowGameInput = false;
		
		yesNoPopUp.gameObject.SetActive(show);
		yesNoPopUp.gameObject.BroadcastMessage("StartGUIIntro",SendMessageOptions.DontRequireReceiver);
		// Yes and No are shown and Ok hidden; SetShowYesDialog uses the opposite set.
		yesNoPopUp.mWidgets["No_Button"].gameObject.SetActive(true);
		yesNoPopUp.mWidgets["Yes_Button"].gameObject.SetActive(true);
		yesNoPopUp.mWidgets["Ok_Button"].gameObject.SetActive(false);
		
		yesNoPopUpHeader.text = headerTxt;
		
		print (txt);
		yesNoPopUpText.text = txt;
		// Unlike SetShowYesDialog this doesn't set isYesNoActive, so repeated opens are not
		// blocked here.
		this.noCallback = noCB;
		this.yesCallback = yesCB;
	}
	
	public void SetShowYesDialog(bool show,string headerTxt, string txt, string yesCB)
	{
		// Killing a bug that clicking 3 times on the sensor would have
		// multiple dialog opens, causing problems
		if (isYesNoActive)
			return;
				
		lastTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
		lastAllowGameInput = Globals.allowGameInput;
		Globals.allowGameInput = false;
		
		yesNoPopUp.gameObject.SetActive(show);
		yesNoPopUp.gameObject.BroadcastMessage("StartGUIIntro",SendMessageOptions.DontRequireReceiver);
		
		yesNoPopUp.mWidgets["No_Button"].gameObject.SetActive(false);
		yesNoPopUp.mWidgets["Yes_Button"].gameObject.SetActive(false);
		yesNoPopUp.mWidgets["Ok_Button"].gameObject.SetActive(true);
		isYesNoActive = true;
		yesNoPopUpHeader.text = headerTxt;
		print (txt);
		yesNoPopUpText.text = txt;
		// noCallback keeps whatever the last yes/no dialog set.
		this.yesCallback = yesCB;
		
		
	}
	
	public void YesButtonPressed()
	{
		Time.timeScale = lastTimeScale;
		Globals.allowGameInput = lastAllowGameInput;
		print ("YES PRESSED "+yesCallback);
		isYesNoActive = false;
		// The callback name goes to this manager's current GUI state; a state without that method
		// ignores it.
		Managers.GUIM.State.SendMessage(this.yesCallback,SendMessageOptions.DontRequireReceiver);
		yesNoPopUp.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		
		
	}
	public void NoButtonPressed()
	{
		Time.timeScale = lastTimeScale;
		Globals.allowGameInput = lastAllowGameInput;
		print ("NO PRESSED");
		Managers.GUIM.State.SendMessage(this.noCallback,SendMessageOptions.DontRequireReceiver);
		yesNoPopUp.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		isYesNoActive = false;
	}
	
	
	
	public void ShowFlyingText(string text)
	 {	
		// Clones the prefab label; the copy lives until DestroyFont runs when the tween ends.
		UILabel newScoreIncr = Instantiate(Managers.PFM.spriteText) as UILabel;
		
		newScoreIncr.text = text;
		// Parenting to the 2D camera and copying the prefab's local position place the text at the
		// same spot in camera space.
		newScoreIncr.transform.parent = Camera2D.transform;
		newScoreIncr.transform.localPosition = 
			   Managers.PFM.spriteText.transform.localPosition;
		newScoreIncr.transform.localScale = Vector3.one*5.0f;
		
		// Springs from scale 5 to 85 on x and y over 1 s, then iTween calls DestroyFont on this
		// GameObject with the label's GameObject.
		iTween.ScaleTo(newScoreIncr.gameObject,
					iTween.Hash("x",85f,
				             "y",85f,
				             "delay",0.0f,
				             "time",1.0f,
				             "easetype","spring",
				             "oncomplete","DestroyFont",
				             "oncompletetarget",this.gameObject,
				             "oncompleteparams",newScoreIncr.gameObject
				             ));
		
	}
	
	public void UpdateCursorPosition(Vector3 newPos)
	{
		// Sets the world position, not a local one.
		aimCursor.position = newPos;
	}
}
