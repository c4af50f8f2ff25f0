/// <summary>
/// Enums for colours, screen sides, eye animations, challenges, star states and level locks; BOType
/// numbers its five colours 0 to 4.
/// </summary>
public enum BOType
{
	RED,		// 0
	BLUE,		// 1
	GREEN,		// 2
	YELLOW,		// 3
	WHITE		// 4
};

[System.Serializable()]
public enum ScreenPos
{
	NONE,
	LEFT,
	RIGHT
};

public enum EyeAnim
{
	// idle
	IDLE,           // 0
	
	MAD,            // 1
	AIM,            // 2
	ROLL,           // 3
	THINK,          // 4
	BLINK,          // 5
	SAD             // 6
};

public enum ChallengeType
{
	/// <summary>
	/// The numbers do not follow star count: FOURTH_STAR is 0, yet THREE_STAR is 3.
	/// </summary>
	FOURTH_STAR,	// 0
	TWO_STAR,		// 1
	ONE_STAR,		// 2
	THREE_STAR		// 3
}

public enum StarState
{
	ACTIVE,			// 0
	ACTIVE_FAIL,	// 1
	DISABLED,		// 2
	ACTIVE_ROBOT	// 3
};

public enum LevelStatus
{
	WORLD_LOCKED,	// 0
	CHALLENGE_LOCKED,	// 1
	UNLOCKED		// 2
}
