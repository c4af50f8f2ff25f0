/*
 * Tags its object LevelController on wake, starts an empty star list and adds the inspector
 * modifier to the base end-game time of 4; for example, a modifier of 2 gives 6.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	private int endGameTimer;
	private bool beginEndTimer;
	private bool hasEndStarted;
	public int totalEnGameTimeMod;	
	
	private int totalEndGameTime = 4;
	
	public List<GameObject> ActiveStars;
	
	void Awake(){
		transform.tag = "LevelController";
		ActiveStars = new List<GameObject>();
		totalEndGameTime += totalEnGameTimeMod;
	} 

}
