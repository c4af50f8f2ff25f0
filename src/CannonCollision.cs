/*
 * Prints the tag of each object that collides with this object, after a fixed label.
 */
using UnityEngine;

public class CannonCollision : MonoBehaviour {

	public CannonController controller;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter(Collision collisionInfo)
	{
		print("collision"+collisionInfo.gameObject.tag);
	}
	
}
