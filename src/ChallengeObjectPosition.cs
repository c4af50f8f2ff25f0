/*
 * Moves this object to newPosition in Awake when its challengeIndex matches the level index, which
 * is taken from ChallengeController.debugLevelIndex unless that is −1.
 */
using UnityEngine;

public class ChallengeObjectPosition : MonoBehaviour {


	
	public int challengeIndex;
	
	public Vector3 newPosition;
	public Vector3 basePosition;
	
	private int levelIndex;

	void Awake () 
	{
		// Runs before levelIndex is set, so it prints 0.
		print("LEVEL INDEX" + levelIndex);
		
		if(ChallengeController.debugLevelIndex != -1)
		{
			levelIndex = ChallengeController.debugLevelIndex;
		}
		

		
		if(challengeIndex == levelIndex)
		{
			transform.position = newPosition; 
		}
	}

}
