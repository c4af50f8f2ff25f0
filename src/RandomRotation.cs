using UnityEngine;

public class RandomRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int ranx = 0;
		// Integer Random.Range excludes the max, so ranx is -2 to 1.
		ranx = Random.Range(-2,2);
	}
}
