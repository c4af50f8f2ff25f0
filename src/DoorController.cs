/*
 * Slides two door halves with iTween. OpenDoor eases each half to its configured local offset over
 * one second, and CloseDoor eases both halves back.
 */
using UnityEngine;

public class DoorController : MonoBehaviour {
public GameObject doorTop;
public GameObject doorBottom;
public Vector3 moveTop;
public Vector3 moveBot;

	// Use this for initialization
	void Start () {
	
	}
	
	void OpenDoor(){
		iTween.MoveTo( doorTop, iTween.Hash( "position", moveTop, "time", 1f, "easeType", "easeInOutQuad", "islocal",true));
		iTween.MoveTo( doorBottom, iTween.Hash( "position", moveBot, "time", 1f, "easeType", "easeInOutQuad", "islocal", true));

	}
	
	void CloseDoor(){
		// Closing targets local zero, so each half's closed position is its parent's origin rather
		// than where it sat before opening.
		iTween.MoveTo( doorTop, iTween.Hash( "position", Vector3.zero, "time", 1f, "easeType", "easeInOutQuad", "islocal",true));
		iTween.MoveTo( doorBottom, iTween.Hash( "position", Vector3.zero, "time", 1f, "easeType", "easeInOutQuad", "islocal", true));
	}
}
