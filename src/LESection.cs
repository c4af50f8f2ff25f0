using UnityEngine;

/// <summary>
/// Holds only an id; no behaviour of its own.
/// </summary>
public class LESection : MonoBehaviour {
	
	
	public int id;
	
	// Use this for initialization
	void Start () {
	
	}
}
