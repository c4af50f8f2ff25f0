using UnityEngine;

/// <summary>
/// Level editor window with no extra behaviour.
/// </summary>
public class LEWindow : LEObject {
	
	// Use this for initialization
	void Start () {
		
	}
}
