// Stand-in for the game-centre achievements service (a sign-in service, not rebuilt): never signed
// in; reports are logged and nothing is sent.
using UnityEngine;

public class GameCenterSingleton
{
	static GameCenterSingleton instance;
	public static GameCenterSingleton Instance { get { return instance ?? (instance = new GameCenterSingleton()); } }
	public void ReportAchievementProgress(string id, double percent) { Debug.Log("GameCenter: not signed in; achievement " + id + " " + percent + "% not reported"); }
	public void ResetAchievements() { Debug.Log("GameCenter: not signed in"); }
}
