/*
 * Row of page dots for the menu. UpdatePage tints the background for the current menu page, greys
 * and shrinks the previous dot, and enlarges the new one by 1.25.
 */
using UnityEngine;

public class WorldPageIndicator : MonoBehaviour {
	
	public UISprite[] pageDots;
	public Color selected;
	public Color disable;
	public UISlicedSprite bg;

	private int previousIndex;

	private Vector3 baseSize;
	
	// Use this for initialization
	void Start () {

		baseSize = pageDots[0].transform.localScale;
		
		foreach(UISprite dot in pageDots){
			dot.color = disable;
		}

		UpdatePage();
	}
	
	public void UpdatePage(){
		
		//this is because it broadcasts to all objects
		if(baseSize == Vector3.zero)
			return;
		
		World[] worlds = Managers.Level.GetWorlds(GameType.NORMAL).Worlds;
		World[] robotBlastLevels = Managers.Level.GetWorlds(GameType.ROBOTBLAST).Worlds;
		
		if(Managers.Level.MenuWorldIndex_X == 0){ //store
			this.bg.color = Managers.Global.colorStoreEquiped;
		}else if(Managers.Level.MenuWorldIndex_X - 1 == worlds.Length){ //robot blast levels
			this.bg.color = robotBlastLevels[0].theColor;
		}else{
			this.bg.color = worlds[Managers.Level.MenuWorldIndex_X - 1].theColor;
		}

		this.pageDots[this.previousIndex].color = this.disable;
		this.pageDots[this.previousIndex].transform.scaleTo(0.2f,this.baseSize);

		// Dots are offset by one from WorldIndex, so world 0 lights dot 1.
		this.previousIndex = Managers.Level.WorldIndex + 1;
		
		this.pageDots[this.previousIndex].color = this.selected;
		this.pageDots[this.previousIndex].transform.scaleTo(0.2f, this.baseSize * 1.25f);

	}
}
