/*
 * Shows the bonus level select. Activation enables the back button, hides stars and clears the lab
 * flag. It also fills the score, money, percent and star labels for bonus level 1, along with the
 * robot's recalculated health. UpdateSelectedStats refills the same suffix-1 labels for another
 * level, so one set of labels serves whichever level is selected.
 */
using UnityEngine;

public class LevelSelectBonusGUIState : GUIState
{
	public LevelSelectBonusGUIState()
	{
		
	}
	
	public override void OnActivate()
    {
		print("ACTIVATE" + gameObject);
		
		Managers.GUIM.SetBackButton(true);
		Managers.GUIM.SetShowStars(false);

		MainMenuControllerState.GoToLab = false;   
        StartGUIIntro();
		
		int index = 1;
		GUISC.mLabels["HS_RB_" + index].text 	= Managers.Persistence.GetRobotBlastScore(index).ToString("n0");
		GUISC.mLabels["Money_" + index].text 	= Managers.Persistence.GetRobotBlastMoney(index).ToString("n0");
		GUISC.mLabels["Percent_" + index].text  = "%" + Managers.Persistence.GetRobotBlastPercent(index).ToString("n0");
		GUISC.mLabels["Stars_" + index].text	= Managers.Persistence.GetRobotBlastStars(index);
		
		// Health is recalculated first so the label reads the updated value.
		Managers.Robot.CalculateRobotHealth();
		GUISC.mLabels["health"].text = Managers.Robot.Health.ToString();
		Globals.allowCameraInput = false;
    }
	
	public void UpdateSelectedStats(int lvl)
	{
		GUISC.mLabels["HS_RB_1"].text 		= Managers.Persistence.GetRobotBlastScore(lvl).ToString("n0");
		GUISC.mLabels["Money_1"].text 		= Managers.Persistence.GetRobotBlastMoney(lvl).ToString("n0");
		GUISC.mLabels["Percent_1"].text  	= "% " + Managers.Persistence.GetRobotBlastPercent(lvl).ToString("n0");
		GUISC.mLabels["Stars_1"].text		= Managers.Persistence.GetRobotBlastStars(lvl);
	}
	
	public override void OnDeactivate()
    {
		Managers.GUIM.SetBackButton(false);
		Managers.GUIM.SetShowStars(false, false);
		Managers.GUIM.SetShowMoney(false, false);
        StartGUIOutro();
    }
	

	public void LoadCannonBlastGame(int index)
    {
		print("TRY LOAD CANNON");
		// no internet ? stop
		if(!Managers.MM.CheckForInternetAndShowPopup())
			return;
		
		Managers.GUIM.SetBackButtonInstant(false);

		Managers.Game.SetState(typeof(CannonBlastControllerState));
    }
	
	public void OpenCannonBlastStore()
	{
		// Index 3 is the inventory the robot store state is given from here; the robot hub passes
		// 1 for its own store.
		Managers.GUIM.currentStoreInventoryDBIndex = 3;
		Managers.GUIM.SetState(typeof(RobotStoreGUIState));
	}
	
	void BackButtonPressed()
	{
		Managers.GUIM.SetState(typeof(LabHubGUIState));
	}
}
