/*
 * Declares two delegate types that share one signature taking a MyAchievement, along with the
 * AchievementIDs enum, whose values are set explicitly.
 */
using UnityEngine;
using System.Security.Cryptography;

public delegate void AchievementUnlockedDelegate(MyAchievement theAchievement);
public delegate void AchievementProgressedDelegate(MyAchievement theAchievement);

public enum AchievementIDs
{
	// Lab Ranks
	Unlock_Lab_2		= 0,
	Unlock_Lab_3		= 1,
	Unlock_Lab_4		= 2,

	// Stars
	Lab_1_Stars			= 4,
	Lab_2_Stars			= 5,
	Lab_3_Stars			= 6,
	Lab_4_Stars			= 7,

	// Challenge Unlock
	Unlock_Lab_1_Challenges		= 9,
	Unlock_Lab_2_Challenges		= 10,
	Unlock_Lab_3_Challenges		= 11,

	// Robot Blast Levels
	Robot_Blast_Novice	= 12,
	Robot_Blast_Master	= 13,

	// Social
	Twitter_Screenshot	= 14,
	Star_king			= 15,
	Facebook_Post		= 16,
	Equip_Item			= 17,
};
