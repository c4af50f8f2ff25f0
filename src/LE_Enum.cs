/*
 * Enums for a level editor: property kinds, game modes, gravity colours paired with directions,
 * sizes, and object types numbered 0 to 21.
 */
using UnityEngine;

public enum LEPropType {
	BOOL,
	FLOAT,
	INT,
	SELECT_LIST,
	ROTATION_LIST,
	TOGGLE
}

// LEVEL CREATION GAME MODES
public enum LEGameMode
{
	NORMAL,
	CHALLENGE,
	PUZZLE
}

// GRAVITY CUBE
public enum LEGravity {
	/// <summary>
	/// Each gravity colour is paired with one direction, and WHITE_NONE is the one with no
	/// direction.
	/// </summary>
	RED_UP,			// 0
	GREEN_DOWN,		// 1
	BLUE_LEFT,		// 2 
	YELLOW_RIGHT,	// 3 
	WHITE_NONE		// 4
};

public enum LESize
{
	SMALL,			// 0
	MEDIUM,			// 1
	LARGE			// 2
};

// LEVEL CREATION OBJECT TYPES
public enum LEObjectType {
	GRAVITY_CUBE,	// 0
	PLATFORM,		// 1 
	STAR,			// 2 
	TURRET,			// 3 
	GRAVITY_ZONE,	// 4 
	PORTAL,			// 5 
	GRAVITY_CUBE_TNT, // 6 
	BOUNCE_PAD,		// 7 
	DRAG_SURFACE, 	// 8 
    MOVER,          // 9
    WINDOW,         // 10
	MISSILE,		// 11
	DESTROY_CUBE,	// 12
	CANNON,			// 13
	BREAKABLE_WALL,	// 14
	WALL,			// 15
    MONEY,			// 16
    TRIGGER,        // 17
    MAGNET,         // 18
    ASTEROID_HAZARD,    // 19
    CUBE_DISPENCER,     // 20
	/// <summary>
	/// SECTION_CONTAINER is last at 21, so adding a type before it would shift its number.
	/// </summary>
	SECTION_CONTAINER // 21
};
