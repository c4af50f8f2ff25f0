/*
 * Abstract component contract for storing achievement state: it applies stored progress to a
 * loaded list, deletes or saves one achievement's progress, and records an unlock.
 */
using UnityEngine;
using System.Collections.Generic;

abstract public class AchievementProgressStorage : MonoBehaviour
{
	public abstract void ConfigureLoadedAchievements( List<MyAchievement> configureAchievements );
	public abstract void DeleteAchievementProgress( MyAchievement theAchievement );
	public abstract void SaveUnlockedAchievement(MyAchievement theAchievement);
	public abstract void SaveAchievementProgress(MyAchievement theAchievement);
}
