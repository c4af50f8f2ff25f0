/// <summary>
/// Serializable difficulty levels, ordered from BASIC at 0 up to REDICULOUS at 4.
/// </summary>
[System.Serializable()]
public enum Difficulty
{
	BASIC,
	EASY,
	MEDIUM,
	HARD,
	REDICULOUS
}
