/*
 * Tutorial sub-state that steps through a range of tutorial objects while gameplay is paused.
 * Activation shows the tutorial GUI, hides every entry, sets time scale to 0 and shows the entry
 * at startIndex. NextTutorial stops the current entry and advances until endIndex, then
 * EndTutorial sets time scale back to 1 and chooses the sub-state to return to. NextTutorial works
 * from tutorialIndex, which only SetDefaults or SetTutorialIndexs set, so one of them is called
 * before activation.
 */
using UnityEngine;

public class TutorialMenuSS : GameState {
	
	public UILabel header;
	
	private int tutorialIndex;
	
	[System.Serializable]
	public class TutorialObject
	{
		public string tutorialHeader;
		public GameObject tutorial;
	}
	
	public TutorialObject[] tutorialObjects;
	
	public int startIndex;
	public int endIndex;
	
	public override void OnActivate() {
		Managers.GUIM.SetState(typeof(TutorialGUIState));
		
		foreach (TutorialObject obj in tutorialObjects) obj.tutorial.SetActive(false);
		
		// Time scale 0 pauses gameplay while the tutorial runs; EndTutorial sets it back to 1.
		Time.timeScale = 0;
		
		Globals.allowButtonInput = true;
		
		SetTutorial(startIndex);
	}
	
	public override void OnUpdate() {
		
	}
	
	public override void OnDeactivate() {
		
	}
	
	private void SetTutorial(int index) {		
		header.text = tutorialObjects[index].tutorialHeader;
		tutorialObjects[index].tutorial.SetActive(true);
		// Sends Play to the entry and its children, without requiring any receiver.
		tutorialObjects[index].tutorial.BroadcastMessage("Play", SendMessageOptions.DontRequireReceiver);
	}
	
	private void EndTutorial() {
		print("End Tutorial");
		
		Time.timeScale = 1;
		
		// Sends Stop to the current entry only when the index is still inside the array.
		if(tutorialIndex < tutorialObjects.Length)
			tutorialObjects[tutorialIndex].tutorial.BroadcastMessage("Stop", SendMessageOptions.DontRequireReceiver);
		
		// Return target: options under the main menu, the cannon game under cannon blast, screen
		// capture if that was the previous sub-state, and the regular game sub-state otherwise.
		if(Managers.Game.State.GetType() == typeof(MainMenuControllerState))
			Managers.Game.SetSubState(typeof(OptionsMenuSS));
		else if(Managers.Game.State.GetType() == typeof(CannonBlastControllerState))
			Managers.Game.SetSubState(typeof(CannonGameSS));
        else if(Managers.Game.PrevSubState.GetType() == typeof(ScreenCaptureSS))
		    Managers.Game.SetSubState(typeof(ScreenCaptureSS));
		else
			Managers.Game.SetSubState(typeof(GameSS));
	}
	
	private void NextTutorial() {
		tutorialObjects[tutorialIndex].tutorial.BroadcastMessage("Stop", SendMessageOptions.DontRequireReceiver);
		// With start 2 and end 4, entries 2, 3 and 4 are shown and the third press ends the
		// tutorial; a single-entry range ends on the first press.
		if (tutorialIndex == tutorialObjects.Length || tutorialIndex == endIndex || startIndex == endIndex)
			EndTutorial();
		else {
			tutorialObjects[tutorialIndex].tutorial.SetActive(false);
			tutorialIndex++;
			SetTutorial(tutorialIndex);
		}	
	}
	
	public void SetDefaults() {
        tutorialIndex = startIndex = 0;
        // Covers the whole array; five entries give the range 0 to 4.
        endIndex = tutorialObjects.Length - 1;
    }
	
	public void SetTutorialIndexs(int start, int end) {
        tutorialIndex = startIndex = start;
        endIndex = end;
    }
	
	private void BackButtonPressed() {
        EndTutorial();
    }
}
