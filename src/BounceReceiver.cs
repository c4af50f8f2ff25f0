/*
 * Blocks repeat bounces: once SetBounced records a name, GetAllowBounce returns false for that
 * same name for 0.1 seconds, while any other name clears the block at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BounceReceiver : MonoBehaviour {

	string 	lastBounced;
	
	bool allowBounce = true;
	
	// Use this for initialization
	void Start () {
	
	}

	void OnLevelWasLoaded() {
		allowBounce = true;
	}
	
	void OnSpawned() {
		
		allowBounce = true;
	}
	
	
	public bool GetAllowBounce(string colName){
		
		if(colName != lastBounced){
			allowBounce = true;
		}		
		return allowBounce;
	}
	
	public void BlockBounce(){
		allowBounce = false;
		StartCoroutine(ResetBounce());
	}
	
	public void SetBounced(string colName){
		
		lastBounced = colName;
		BlockBounce();
		
	}
	
	public IEnumerator ResetBounce() {
		
		yield return new WaitForSeconds(0.1f);
		allowBounce = true;
		
	}
	
}
