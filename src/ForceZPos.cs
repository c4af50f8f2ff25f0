using UnityEngine;

/// <summary>
/// Start re-activates this object; Update asks for z to be set to 0.
/// </summary>
public class ForceZPos : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// The result is not assigned back to the transform.
		PritavikUtils.SetVectorZ(transform.position, 0f);
	}
}
