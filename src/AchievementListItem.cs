/*
 * On each enable, looks up achievement achID through AchievementManager and shows a white check
 * icon when it is earned, otherwise the star icon.
 */
using UnityEngine;

public class AchievementListItem : MonoBehaviour {	
	public UILabel header;
	public UILabel description;
	public UILabel value;
	public UISprite icon;
	public MyAchievement ach;
	
	
	public int achID;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	void OnEnable() {
		ach = AchievementManager.Instance.GetAchievement(achID);
		
		if (ach != null && ach.Earned) {
			icon.spriteName = "check";
			icon.color = Color.white;
		} else {
			icon.spriteName = "star_icon";
		}
		
	}
}
