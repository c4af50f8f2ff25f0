/*
 * Holds a public parentObj reference; Start is empty, so the class has no behaviour of its own.
 */
using UnityEngine;

public class ParentController : MonoBehaviour {
	public GameObject parentObj;
	void Start () {
	
	}

}
