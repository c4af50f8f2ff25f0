/*
 * One button in the level-select grid. InitLevelSelectButton stores the world, takes the level
 * number from the object's name and calls UpdateLevelSelectButton, which hides out-of-range
 * buttons and shows stars or a medal plus a lock from saved status. OnTap reads the lock state set
 * there: a locked challenge offers a coin unlock, a locked normal level does nothing, and an
 * unlocked one starts the level.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{

	public int LevelID{get;set;}

	public UISprite[] Sprites;
	public UILabel NameText;
	public UISlicedSprite boarderBG;
	public UISlicedSprite bg;
	
	/// <summary>
	/// Starts locked, so a tap before UpdateLevelSelectButton runs does not start a level.
	/// </summary>
	private bool isLocked = true;
	
	private int WorldID{get;set;}
	
	/// <summary>
	/// Static: holds the challenge name of the last locked challenge tapped, shared by all buttons.
	/// </summary>
	public static string lastSelectedLevel = string.Empty;

	/// <summary>
	/// Indexes into Sprites, so the inspector array must follow this order; Star1 to Star3 must
	/// stay consecutive for the star loop.
	/// </summary>
	private enum PropIndex{
		Star1,
		Star2,
		Star3,
		Overlay,
		Lock,
		Medal1,
		Medal2,
		Medal3,
		StarInset,
		MedalInset
	}
	
	public void InitLevelSelectButton(int worldID){
		WorldID = worldID;
		// A name such as "4_x" gives level 4; if the first part is not a number, TryParse leaves
		// 0.
		string[] splitName = gameObject.name.Split('_');
		int levelID;
		int.TryParse(splitName[0], out levelID);
		LevelID = levelID;
		UpdateLevelSelectButton();
	}
	
	public void OnTap(){
		if(isLocked){ //purchase level
			if(Managers.Level.IsActiveGameType(GameType.CHALLENGE)){
				// Cost scales with challenges already skipped; for example, 2 skipped gives twice
				// UNLOCK_CHALLENGE_COST.
				int unlockCost = Managers.Persistence.ChallengesSkipped * Globals.UNLOCK_CHALLENGE_COST;
				lastSelectedLevel = Managers.Level.GetLevelChallengeName(WorldID, LevelID);
				
				if(Managers.MM.Money >= unlockCost){
					Managers.GUIM.SetShowYesNoDialog(true, "locked", "unlock level for " + unlockCost.ToString("n0")+" coins?", "UnlockChallengeForCoin","NoButtonPressed");
				}else{
					Managers.GUIM.SetShowYesNoDialog(true, unlockCost + " coins to unlock","purchase more coins? ", "OpenInAppPurchaseMenu","NoButtonPressed");
				}
			}
			return;
		}

		//play level
		Managers.Level.LevelIndex = LevelID;
		Managers.GUIM.State.BroadcastMessage("LevelWasSelected");
		Time.timeScale = 1;
		Managers.GUIM.SetShowMoney(false);
		Managers.GUIM.SetShowStars(false);
	}
	
	public void UpdateLevelSelectButton(){

		if(WorldID < 0)
			return;

		// Level counts always come from the NORMAL worlds, even in challenge mode.
		World[] worlds = Managers.Level.GetWorlds(GameType.NORMAL).Worlds;
		// For example, a world with 12 levels hides the buttons for LevelID 12 and up.
		if(LevelID > worlds[WorldID].Levels.Length-1){
			gameObject.SetActive(false);
			return;
		}
		
		NameText.text = (LevelID + 1) + "";
		Sprites[(int)PropIndex.Overlay].color = worlds[WorldID].theColor;
 		Sprites[(int)PropIndex.Overlay].MakePixelPerfect();
		
		if(boarderBG){
			boarderBG.color = worlds[WorldID].theColor;
			boarderBG.active = true;
		}
		
		// All stars and the medal start hidden so a refresh clears earlier state.
		Sprites[(int)PropIndex.Star1].gameObject.SetActive(false);
		Sprites[(int)PropIndex.Star2].gameObject.SetActive(false);
		Sprites[(int)PropIndex.Star3].gameObject.SetActive(false);
		Sprites[(int)PropIndex.Medal1].gameObject.SetActive(false);

		if(Managers.Level.IsActiveGameType(GameType.CHALLENGE)){
			string challengeLevelName = Managers.Level.GetLevelChallengeName(WorldID, LevelID);
			Sprites[(int)PropIndex.MedalInset].color = worlds[WorldID].theColor;
			Sprites[(int)PropIndex.StarInset].gameObject.SetActive(false);
			Sprites[(int)PropIndex.MedalInset].gameObject.SetActive(true);
			
			//If the level has not been purchased for coins set it to locked
			if(Managers.Persistence.GetLevelStatus(challengeLevelName) == Globals.LOCKED){
				Sprites[(int)PropIndex.Lock].gameObject.active = true;
				NameText.text = string.Empty;
				isLocked = true;
			}else{
				isLocked = false;
				Sprites[(int)PropIndex.Lock].gameObject.SetActive(false);
				bool isComplete = Managers.Persistence.GetIsChallengeComplete(challengeLevelName);
				Sprites[(int)PropIndex.Medal1].gameObject.SetActive(isComplete);
			}
		}else{
			string levelName = Managers.Level.GetLevelName(WorldID, LevelID);
			
			Sprites[(int)PropIndex.StarInset].color = worlds[WorldID].theColor;
			Sprites[(int)PropIndex.StarInset].gameObject.SetActive(true);
			Sprites[(int)PropIndex.MedalInset].gameObject.SetActive(false);
			
			//If the level has not been completed yet set it to locked
			if(Managers.Persistence.GetLevelStatus(levelName) == Globals.LOCKED){
				Sprites[(int)PropIndex.Lock].gameObject.SetActive(true);
				NameText.text = string.Empty;
				isLocked = true;
			}else{
				isLocked = false;
				Sprites[(int)PropIndex.Lock].gameObject.SetActive(false);
				int stars = Managers.Persistence.GetLevelStars(levelName);
				// Stars light in order from Star1; for example, 2 stars shows Star1 and Star2.
				for(int i = 0; i < stars; i++){
					Sprites[(int)PropIndex.Star1 + i].gameObject.SetActive(true);
				}
			}
		}
	}
}
