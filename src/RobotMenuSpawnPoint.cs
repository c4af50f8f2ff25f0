using UnityEngine;

/// <summary>
/// No behaviour. It only marks a position in the scene.
/// </summary>
public class RobotMenuSpawnPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
