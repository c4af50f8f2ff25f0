using UnityEngine;

/// <summary>
/// Start re-activates this object; Update sets z to 0.
/// </summary>
public class ForceZPos : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = PritavikUtils.SetVectorZ(transform.position, 0f);
	}
}
