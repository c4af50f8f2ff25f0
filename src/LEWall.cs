using UnityEngine;

/// <summary>
/// Level editor wall with no extra behaviour.
/// </summary>
public class LEWall : LEObject {
	
	// Use this for initialization
	void Start () {
	
	}
}
