using UnityEngine;

public class RotateTween : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Rocks to z 10 and back forever, one 0.8 s leg each way.
		iTween.RotateTo(this.gameObject, iTween.Hash("z", 10, "time", 0.8f, "easeType", "easeInOutQuad", "loopType", "pingPong"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
