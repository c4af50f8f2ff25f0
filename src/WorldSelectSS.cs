/*
 * World-select sub-state: it picks the lab or robot hub GUI from the menu's horizontal world
 * index, springs the camera to a fixed height and depth while keeping its x, and blocks camera
 * input for 0.55 seconds after entry. When entered for a lab jump (GoToLab set), it hides the
 * loading screen and blocks input. Its buttons lead to level select, the robot store or the
 * purchase menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldSelectSS : GameState {

    /// <summary>
    /// Only y and z are read: as the camera spring target and as the height of the star explosion.
    /// </summary>
    public static Vector3 cameraBasePos = new Vector3(0, 0.2769323f, 210.5404f);

	public override void OnActivate() {
        if(MainMenuControllerState.GoToLab) // force no input
        {
            Managers.GUIM.SetLoadingScreen(false);
            Globals.SetAllowInput(false);
        }
        else
     	    Globals.SetAllowInput(true);

        // Index 0 shows the robot hub; any index above 0 shows the lab hub.
        if(Managers.Level.MenuWorldIndex_X > 0)
		    Managers.GUIM.SetState(typeof(LabHubGUIState));
        else
		    Managers.GUIM.SetState(typeof(RobotHubGUIState));

        // The menu theme starts only when arriving from the play menu.
        if(Managers.Game.PrevSubState.GetType() == typeof(PlayMenuSS))
            Managers.Audio.PlayThemeOnBeat(Managers.Audio.menu1);

        // Keeps the camera's current local x; only height and depth snap to the base values.
        Vector3 basePos = Camera.main.transform.localPosition;
        basePos.y = cameraBasePos.y;
        basePos.z = cameraBasePos.z;

        SpringPosition position = SpringPosition.Begin(Camera.main.gameObject, basePos, 7);
	    position.worldSpace = false;

        Globals.allowCameraInput = false;
        // Camera input returns 0.55 seconds later through DelayResetCameraInput; OnDeactivate
        // turns it off again.
        StartCoroutine("DelayResetCameraInput");
    }

    public IEnumerator DelayResetCameraInput()
    {
        yield return new WaitForSeconds(0.55f);
        Globals.allowCameraInput = true;
    }

    public void ExplodeUnlockAll()
    {
        Vector3 pos = Camera.main.transform.position;
        pos.y = cameraBasePos.y;
        // The effect is placed at the camera's x, the base height, and a fixed depth of 6.69.
        pos.z = 6.69f;

        Managers.Effects.SpawnEffect(Managers.Effects.starExplosion, pos, Vector3.zero);
    }

	public override void OnUpdate() {
	}
	
	public override void OnDeactivate() {
        Globals.allowCameraInput = false;
	}
	
	void OpenLevelSelect() {
        Managers.Game.SetSubState(typeof(LevelSelectSS));
	}
	
	void OpenRobotCustomizeMenu() {
        Managers.Game.SetSubState(typeof(RobotStoreMenuSS));
	}	
	
	void OpenInAppPurchaseMenu() {
        Managers.Game.SetSubState(typeof(InAppPurchaseMenuSS));
	}

    private void BackButtonPressed() {
    }
}
