/// <summary>
/// Game types NORMAL, CHALLENGE and ROBOTBLAST, numbered 0 to 2.
/// </summary>
public enum GameType
{
	NORMAL,
	CHALLENGE,
	ROBOTBLAST
}
