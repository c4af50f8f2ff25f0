/*
 * Clears the restart and win-sequence flags, then asks the current game state to restart the level
 * by message.
 */
using System.Collections.Generic;	// Added for a list
using UnityEngine;

public class LoseSS : GameState {

    public override void OnActivate() {
		Globals.isLevelRestarting = false;
        Globals.hasWinSequenceStarted = false;
		Managers.Game.State.SendMessage("RestartLevel");
    }

    public override void OnUpdate() {

    }

    public override void OnDeactivate() {

    }
}
