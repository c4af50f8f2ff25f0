/*
 * If no object tagged Manager exists, logs the current scene name and loads BaseScene instead.
 */
using UnityEngine;

public class LoadBaseScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.FindWithTag("Manager");
		
		if(!go){
			print("** Managers Not found. Loading base Scene " + Application.loadedLevelName);
			Application.LoadLevel("BaseScene");
		}
	}
}
