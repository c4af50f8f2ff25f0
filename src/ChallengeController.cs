/*
 * Serializable data for challenges: each Challenge has a type, four star states and objects to
 * activate or disable. ChallengeController holds these arrays and, on Start, sets the global star
 * thresholds.
 */
using UnityEngine;


[System.Serializable]
public class Challenge
{
	public ChallengeType type;	
	public StarState[] stars = new StarState[4];

	public GameObject[] CustomActive;
	public GameObject[] CustomDisable;
}


[System.Serializable]
public class CustomPositionObject
{
	public GameObject theObject;
	public Vector3 newPosition;
}



public class ChallengeController : MonoBehaviour {

	public Challenge[] challenges;

	public GameObject[] stars = new GameObject[4];

	public bool useDebug;
	public int debugLevel;


	/// <summary>
	/// Static and shared with ChallengeObjectPosition, which reads it in Awake.
	/// </summary>
	public static int debugLevelIndex = 0;
	private int levelIndex;


	void Awake()
	{
	}

	void Start () {

		// Three stars win; two activate slow.
		Globals.numStarsToWin = 3;
		Globals.numStarsToActivateSlow = 2;
	}
}
