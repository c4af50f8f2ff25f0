using UnityEngine;

/// <summary>
/// Members marked DO_NOT_USE still hold their numbers; removing them would shift every later value.
/// </summary>
public enum Transition {
	TO_WIN,				// 0		DO_NOT_USE
	TO_MENU_INTRO,		// 1
	TO_CUSTOMIZE,		// 2
    TO_LOSE,			// 3		DO_NOT_USE
	TO_WIN_CANNON,		// 4		DO_NOT_USE
	TO_MENU_WINDOW,		// 5		USED WHEN CLICKING WINDOW IN MENU THAT DOESN'T HAVE LEVELS_MENU CHILD
	TO_ROBOT_HUB,		// 6		USED WHEN CLICKING WINDOW IN MENU THAT DOES HAVE LEVELS_MENU CHILD		
	TO_LEVELSELECT		// 7		USED WHEN CLICKING PLAY BUTTON
};
