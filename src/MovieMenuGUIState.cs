/*
 * Movie menu screen whose back button leads to the options state.
 */
using UnityEngine;

public class MovieMenuGUIState : GUIState
{
	public Sprite lockSprite;
	Sprite playSprite;
	
	public MovieMenuGUIState()
	{
		


	}
	
	void Start()
	{
	}
	
	public override void OnActivate()
    {
		print("SOCIAL ACTIVATE");
        StartGUIIntro();
		
		Managers.GUIM.SetBackButton(true);
		
		Globals.allowButtonInput = true;
		
		// With fewer than 300 stars the second icon shows the lock sprite. At 300 or more it
		// copies the first icon's sprite.
		if(Managers.Persistence.Stars < 300)
		{
			GUISC.mUnitySprites["icon_2"].sprite = lockSprite;
		}
		else
		{
			GUISC.mUnitySprites["icon_2"].sprite =  GUISC.mUnitySprites["icon_1"].sprite;
		}
    }
	
	public override void OnDeactivate()
    {
        StartGUIOutro();
    }
	
	void BackButtonPressed()
	{
		print("BB PRESSED");
		Managers.GUIM.SetState(typeof(OptionsGUIState));
	}
}
