using UnityEngine;

// DYNAMIC ENUMS NEED TO BE AT TOP
public enum ArmSlots {
	/// <summary>
	/// NONE is 0, so an unassigned slot defaults to no arm.
	/// </summary>
	NONE,		// 0
	SL,			// 1	SHIELD 		LEFT
	SR,			// 2	SHIELD 		RIGHT
	EL,			// 3	EYE 		LEFT 		ONLY LEFT
	ER,			// 4	EYE 		RIGHT 		ONLY RIGHT
	WL,			// 5	WEAPON 		LEFT
	WR			// 6	WEAPON 		RIGHT
}
