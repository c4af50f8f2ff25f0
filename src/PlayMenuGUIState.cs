/*
 * Places and shows the main menu logo for the play menu, shifting it with the menu world index.
 */
using UnityEngine;

public class PlayMenuGUIState : GUIState
{
	GameObject logo;
	float logoBaseX;
	UIAnimateObject logoAnim;
	
	public PlayMenuGUIState()
	{
		
	}
	
	public void Awake()
	{
		
	}
	
	public override void OnActivate()
    {	
		// The logo is found by tag only while none is stored. Its base x and animator are cached
		// in this instance's fields from that lookup.
		if(!Managers.GUIM.mainMenuLogo)
		{
			logo = GameObject.FindGameObjectWithTag("PritaVikLogo");
        	Managers.GUIM.mainMenuLogo = logo.GetComponent<UIAnimateObject>();
			
			
			logoAnim = Managers.GUIM.mainMenuLogo;
			logoBaseX = logo.transform.localPosition.x;
			
			
		}
		
		logo = Managers.GUIM.mainMenuLogo.gameObject;
		
		Vector3 newPos = logo.transform.localPosition;
		// Each menu index step moves the logo 20.05 units along x: index 3 puts it at logoBaseX +
		// 40.1. The animation base and intro start get the same x.
		newPos.x = logoBaseX + (Managers.Level.MenuWorldIndex_X - 1) * 20.05f;
         logo.transform.localPosition = newPos;
		
		logoAnim.basePosition.x = logoBaseX + (Managers.Level.MenuWorldIndex_X - 1) * 20.05f;
		logoAnim.introStartPosition.x = logoAnim.basePosition.x;
		
		// The logo intro replays when the logo was hidden or when no sub-state came before this
		// one.
		if(!logo.activeSelf || Managers.Game.PrevSubState == null)
		{	
			logo.SetActive(true);	
			logo.SendMessage("StartGUIIntro");
		}		
		
        StartGUIIntro();

		Globals.allowButtonInput = true;
    }
	
	public override void OnDeactivate()
    {	
		// The logo plays its outro only when the next GUI state is the lab hub.
		if(Managers.GUIM.State.GetType() == typeof(LabHubGUIState))
		{
			logo.SendMessage("StartGUIOutro");
		}
		
        StartGUIOutro();
    }
}
