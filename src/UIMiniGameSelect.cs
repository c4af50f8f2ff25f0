/*
 * Menu tile handlers: loading the blast game fixes the level at 1 and the sub-level at levelID,
 * then switches state with a fade only if the internet check passes. Leaderboards show when signed
 * in, otherwise sign-in starts; centring reports levelID to the GUI state.
 */
using UnityEngine;

public class UIMiniGameSelect : MonoBehaviour {
	
	public int levelID = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void LoadRobotBlastGame(GameObject obj){
		Globals.robotBlastLevel = 1;
		Globals.robotBlastSubLevel = levelID;

        if (Managers.MM.CheckForInternetAndShowPopup())
        {
            Managers.Game.SetStateAndFade(typeof(CannonBlastControllerState));
        }
	}
	
	public void OpenLeaderBoards(GameObject obj){
        if (PlayGameServices.isSignedIn()){
            PlayGameServices.showLeaderboard("LEADERBOARD_ID", GPGLeaderboardTimeScope.THIS_WEEK);
        }else{
            PlayGameServices.authenticate();
        }
	}
	
	public void CenterItemSelected()      {                    
		Managers.GUIM.State.SendMessage("UpdateSelectedStats", this.levelID);
	}
}
