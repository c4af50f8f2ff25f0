/*
 * Level-win sub-state. Activation records the result (funds, level stars, next-level unlock,
 * analytics event, achievement unlocks), mutes the game audio bus, plays a fanfare chosen by star
 * count and starts SetWinStarTransition. That coroutine waits out any achievement dialog, levels
 * the camera, and plays the star sequence and the robot's win or lose animation. It then either
 * jumps back to the lab when GoToLab is set or shows the win GUI and money display. A restart
 * during the sequence stops it through isLevelRestarting, and deactivation stops the win sound and
 * restores the bus volume.
 */
using UnityEngine;
using System.Collections;

public class WinSS : GameState 
{
    public UILabel winText;
    public UILabel levelText;
    public UILabel starCountText;
    private Color startTextColor;
    /// <summary>
    /// Indexed directly by the collected-star count, 0 to 3.
    /// </summary>
    private string[] winTexts = new string[] {"fail", "not bad!", "great!", "perfection!!"};
    /// <summary>
    /// The setter copies each value onto winText, so a Go tween on this property recolors the
    /// label.
    /// </summary>
    public Color updateColor 
    {
        set
        {
            _updateColor = value;
            winText.color = _updateColor;
        }
        get
        {
            return _updateColor;
        }
    }
    private Color _updateColor = Color.white;

    void Start()
    {
        // Kept as the far end of the pulsing color tween.
        startTextColor = winText.color;
    }

    public override void OnActivate()
    {
		Globals.allowCannonActivate = false;
        Managers.Cam.Cam3d.gameObject.BroadcastMessage("StopFocusCameraOnStars", SendMessageOptions.DontRequireReceiver);
        Managers.MM.AddFundsFromLevelWin();
        Managers.Persistence.UpdateLevelStars(Globals.totalCollectedStars);
        Managers.Persistence.UnlockLevel(Managers.Level.GetNextLevelName());
        Managers.GUIM.SetShowTimer(false, 0);
        Managers.GUIM.UpdateHeaderStats();
        // The game bus is muted for the win screen; OnDeactivate sets it back to 1.
        MasterAudio.SetBusVolumeByName( "BusGame", 0);

        Managers.Audio.StopBGLoop(Managers.Audio.slowMoSFX);
        // The fanfare index is one less than the star count, so 1 star plays fanfare[0] and 3
        // stars play fanfare[2].
        Managers.Audio.PlayTheme(Managers.Audio.fanfare[Globals.totalCollectedStars - 1], 0);

        Managers.Audio.allowInGameSounds = false;

        Managers.Robot.RemoveTrailEffect();
        Managers.Robot.gameObject.BroadcastMessage("ResetTrailEffect");

        // Analytics design event named after the next level, with the star count as its value.
        GA.API.Design.NewEvent("Level:Normal:"+Managers.Level.GetNextLevelName()+":Win", Globals.totalCollectedStars);
        Managers.ATracker.CheckUnlocks();

        StartCoroutine("SetWinStarTransition");

        if(winText)
        {
            winText.text = FindWinText();
            // Earlier tweens are killed first so that a repeat win does not stack color loops.
            Go.killAllTweensWithTarget(this);
            Go.killAllTweensWithTarget(winText.transform);
            updateColor = Color.white;

            // With three or more stars, the text pulses endlessly between white and its original
            // color, 0.8 seconds each way.
            if(Globals.CollectedStars.Count >= 3)
                Go.to(this, 0.8f, new GoTweenConfig().colorProp("updateColor", startTextColor).setEaseType(GoEaseType.QuadInOut).setIterations(-1, GoLoopType.PingPong));
        }
    }

    void ResetLevel()
    {
        // Stops the win sequence and the camera tweens when the level is reset mid-win.
        StopCoroutine("SetWinStarTransition");
        Go.killAllTweensWithTarget(Camera.main.transform);
    }

    IEnumerator SetWinStarTransition()
    {
        // Polls every 0.01 seconds until no achievement unlock dialog is open.
        while(AchievementTracker.isUnlockDiagActive)
            yield return new WaitForSeconds(0.01f);

        Time.timeScale = 1;

        Managers.Cam.lastCameraPosition = Camera.main.transform.position;   // save last camera position v. important! 
        Managers.Robot.transform.parent = null;                             // remove robot from wall attachment

        // focus camera
        Go.killAllTweensWithTarget(Camera.main.transform);
        // Straightens the camera over 0.4 seconds on unscaled time.
        Go.to(Camera.main.transform, 0.4f, new GoTweenConfig().rotation(Vector3.zero).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate).setEaseType(GoEaseType.QuadInOut));

        yield return new WaitForSeconds(0.4f);

        // Bails out if a restart began during the camera move.
        if(Globals.isLevelRestarting) yield break;

        Managers.GUIM.SetShowTimer(false, 0);

        Go.killAllTweensWithTarget(Camera.main.transform);
        Globals.SendMessageToCollectedStars("StartWinSequence");

        // One star or fewer plays the lose animation; two or three play the win animation.
        if(Globals.totalCollectedStars <= 1)
            Managers.Robot.robotAnimation.SetTransition(Transition.TO_LOSE);
        else
            Managers.Robot.robotAnimation.SetTransition(Transition.TO_WIN);

        Managers.ATracker.CheckEndOfLevel();

        yield return new WaitForSeconds(0.3f);
        Managers.Audio.Play(Managers.Audio.winBgSFX);

        yield return new WaitForSeconds(0.8f);

        // This is reached 1.1 seconds after the star sequence starts; the lab path waits another
        // 0.5 seconds and then clears both flags before leaving.
        if(MainMenuControllerState.GoToLab) // went here to unlock, jump back to lab
        {
            yield return new WaitForSeconds(0.5f);
            MainMenuControllerState.GoToLab = false;
            Globals.hasWinSequenceStarted = false;

            // Index 5 switches to cannon-blast mode through a 0.5 second delayed change behind the
            // loading screen; any other index fades back to the game controller.
            if(MainMenuControllerState.GoToLabIndex == 5) // outro bonus level
            {
                Globals.gameMode = GameMode.CANNONBLAST;
                Managers.GUIM.SetLoadingScreen(true);
                Managers.Game.DelayedStateChange(typeof(CannonBlastControllerState), 0.5f);
            }
            else
                Managers.Game.SetStateAndFade(typeof(GameControllerState));

            yield break;
        }
        else if(Globals.isLevelRestarting) 
        {
            yield break;
        }

        // Cleared on this exit as well, so both normal ends of the sequence reset it.
        Globals.hasWinSequenceStarted = false;

		Managers.GUIM.SetState(typeof(GameWinGUIState));
		Globals.SendMessageToCollectedStars("ExplodeCollectedStars");
        
        yield return new WaitForSeconds(0.7f);
               
        Managers.GUIM.SetShowMoney(true, true);
    }

    private string FindWinText()
    {
        // For example, 2 collected stars gives "great!".
        return winTexts[Globals.totalCollectedStars];
    }
    
    public override void OnDeactivate()
    {
        Go.killAllTweensWithTarget(this);
        Managers.Audio.Stop(Managers.Audio.winBgSFX);
        MasterAudio.SetBusVolumeByName( "BusGame", 1);
    }
    
    private void BackButtonPressed() 
    {
        Managers.GUIM.SetState(typeof(GameWinGUIState));
    }
    
    public void OpenLevelSelectInGame()
    {
        Managers.GUIM.SetState(typeof(GameLevelSelectGUIState));
    }
}
