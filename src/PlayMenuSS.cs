/*
 * Play menu sub-state, the hub leading to world select, options and the social menu. Activation
 * hides the back button, loading screen and money display, sets time scale to 1, clears pooled
 * objects, springs the camera to a base position, starts the robot's menu intro and the menu
 * theme, and turns the high-pass filter off. Deactivation asks for a store review and sends
 * DoMenuOutro to the robot.
 */
using UnityEngine;
using PathologicalGames;

public class PlayMenuSS : GameState 
{
	/// <summary>
	/// Spring target for the camera; each activation replaces its x with
	/// UIDragCameraSnap.nextCameraPos.x, while y and z stay fixed.
	/// </summary>
	public static Vector3 baseCameraPosition = new Vector3 (0, -1.239781f, -0.46f);

	void Start(){
	}
	
	public override void OnActivate()
	{
        Managers.GUIM.SetBackButton(false);

        Managers.GUIM.SetLoadingScreen(false);
        Managers.GUIM.SetShowMoney(false, false);
        Time.timeScale = 1;

        Managers.GUIM.SetState(typeof(PlayMenuGUIState));	

		Globals.allowCameraInput = false;
        Camera.main.transform.eulerAngles = Vector3.zero;
        baseCameraPosition.x = UIDragCameraSnap.nextCameraPos.x;
		
        PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();

        if(Camera.main)
        {
            // Springs the camera toward the base position in world space with strength 7.
            SpringPosition position = SpringPosition.Begin(Camera.main.gameObject, baseCameraPosition, 7);
	        position.worldSpace = true;
        }

        Managers.Robot.BroadcastMessage("SetTransition", Transition.TO_MENU_INTRO);

	    Managers.Audio.PlayThemeOnBeat(Managers.Audio.menu1_low);

        Camera.main.GetComponent<AudioHighPassFilter>().enabled = false;
    }
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
        // Shows the review prompt through the Android plugin each time this menu is left.
        EtceteraAndroid.askForReview(2,1,2,"Rate Gravity Lab!", "Help us make Gravity Lab even better!", false);

        Managers.Robot.BroadcastMessage("DoMenuOutro");
    }	
	
	public void OpenWorldSelectMenu() 
	{
        // Until the first movie has been shown, going to world select plays movie 1 instead;
        // MovieSS.EndMovie later marks it as shown.
        if(!Managers.Persistence.HasShownMovie1)
        {
		    MovieSS.movieID = 1;
		    Globals.SetAllowInput(false);
		    Managers.GUIM.SetLoadingScreen(true);
		    Managers.Game.DelayedSubStateChange(typeof(MovieSS), 0.3f);
        }
        else
        {
		    Managers.Game.SetSubState(typeof(WorldSelectSS));
        }
	}
	
	public void OpenOptionsMenu()
	{
		Managers.Game.SetSubState(typeof(OptionsMenuSS));
	}
	
	public void OpenSocialMenu()
	{
		Managers.Game.SetSubState(typeof(SocialMenuSS));
	} 
}
