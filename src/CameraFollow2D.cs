/*
 * Each LateUpdate eases the camera's x and y toward a target with SmoothDamp over about 0.1 s,
 * leaving z unchanged. The target is the robot when the managers provide one, overridden by
 * followObject if set.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour {
	
	public GameObject followObject;
	
	Transform target;
	float smoothTime = 0.1f;
	
	Vector2 velocity;
	
	Transform thisTransform;
	
	// Use this for initialization
	void Start () {
	
		if(Managers.PFM && Managers.Robot){
			target = Managers.Robot.transform;
		}
		if(followObject){
			target = followObject.transform;
		}
		
		thisTransform = transform;
	}
	
	void LateUpdate () {
		if(!target)
		{
			return;
		}
		
		Vector3 newPosition = thisTransform.position;
		
		newPosition.x = Mathf.SmoothDamp(thisTransform.position.x,target.position.x, ref velocity.x, this.smoothTime);
		newPosition.y = Mathf.SmoothDamp(thisTransform.position.y,target.position.y, ref velocity.y, this.smoothTime);
		transform.position = newPosition;
		
		
	}
}
