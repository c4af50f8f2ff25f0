/*
 * On start, detaches every child of its parent, itself included. PreSplit drops the mass to 0.001,
 * and each late frame the velocity goes through SetVectorZ with -5.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		if(transform.parent){
			transform.parent.DetachChildren();
		}
	}
	
	void PreSplit(Plane[] planes){
		print("SHATTER");
		rigidbody.mass = 0.001f;
	}
	
	void LateUpdate() {
		
		rigidbody.velocity = PritavikUtils.SetVectorZ(rigidbody.velocity, -5);
		
	}
}
