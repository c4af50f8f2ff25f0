/*
 * Stores the selected challenge per instance, and its level in a static field shared by all
 * instances.
 */
using UnityEngine;

public class ChallengeManager : MonoBehaviour {
	
	public static int level;
	Challenge activeChallenge;
	
	public Challenge challenge {
		get {
			return activeChallenge;	
		}
		set {
			activeChallenge = value;	
		}
	}
	
	void Start () {
	}
	
	public void SetActiveChallenge(int lvl, Challenge ch) {
		level = lvl;
		challenge = ch;	
	}
	
}
