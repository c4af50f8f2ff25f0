using UnityEngine;

public class RandomRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the max, so ranx is -2 to 1.
		int ranx = Random.Range(-2,2);
	}
}
