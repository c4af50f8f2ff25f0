using UnityEngine;

/// <summary>
/// No behaviour. It serves only as a marker component.
/// </summary>
public class UnlitBackground : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
