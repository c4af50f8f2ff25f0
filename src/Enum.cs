/*
 * Lists the game modes, and star goals numbered 0 to 4 with GOAL_EXTRA last.
 */
using UnityEngine;

public enum GameMode
{
	MAIN,
	BONUS,
	CANNONBLAST
}

public enum StarGoal
{
	GOAL_1,		// 0
	GOAL_2,		// 1
	GOAL_3,		// 2
	GOAL_4,		// 3
	GOAL_EXTRA	// 4
};
