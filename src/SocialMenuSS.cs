using UnityEngine;


/// <summary>
/// Social menu sub-state: while it is active, the main camera's high-pass filter stays on. It shows
/// the social GUI with money hidden and turns the filter off on deactivation. Back returns to the
/// play menu.
/// </summary>
public class SocialMenuSS : GameState {
	
	public override void OnActivate() {
		Time.timeScale = 1;
        Camera.main.GetComponent<AudioHighPassFilter>().enabled = true;

		Managers.GUIM.SetState(typeof(SocialGUIState));	
        
        Managers.GUIM.SetShowMoney(false, false);
	}
	
	public override void OnUpdate() {
	}
	
	public override void OnDeactivate() {
        Camera.main.GetComponent<AudioHighPassFilter>().enabled = false;
	}

    private void BackButtonPressed() 
    {
        print("BB PRESSED");
        Managers.Game.SetSubState(typeof(PlayMenuSS));
    }
}
