/*
 * Keeps a trigger volume beside the robot every LateUpdate: above or below it for top/bottom, or
 * to the left or right of it for left/right, by a fixed offset adjusted by camera rotation. While
 * the robot is inside (collidingCount above zero), it clears the camera manager's allowScroll flag
 * for its side when the camera is close enough, and OnTriggerExit sets that flag back to true. At
 * entry, prevPos saves the trigger's position, so the trigger holds still while the robot stays
 * near it.
 */
using UnityEngine;

public class CameraStopScrollTrigger : MonoBehaviour {

	public string triggerTag = "Robot";
		
	private bool hasBeenTriggered;
	
	private Vector3 cameraStartPos;
	
	public bool top,bottom, left, right;
	
	private Transform mTransform;
	private Quaternion startRot;
	
	private Vector3 prevPos;
	private Transform robot;
	private int collidingCount;
	private Camera cam;

	private float horizontalOffset = 11;
	private float verticleOffset = 8;

	private int direction = 1;
	void Start () 
	{
		mTransform = this.transform;
		hasBeenTriggered = false;
		startRot = mTransform.rotation;
		
		cam = Camera.main;
		
		robot = Managers.Robot.transform;

		if(bottom || left)
		{
			// Bottom and left sit on the negative side of the robot.
			direction = -1;
		}

		collidingCount = 0;
	}
	
	void CheckBotTop()
	{
		
		
		
		Vector3 newPos = mTransform.position;
		
		
		newPos.x = Managers.Robot.transform.position.x;
		newPos.z = 0;
		
		Vector3 camRot = Managers.Cam.GetCameraRotationMod();
		float camRotX = camRot.x * 0.3f;
		float rotAbsX = Mathf.Abs(camRotX);

		// A rotation term that would tilt against this side is zeroed, and the rest is limited to
		// ±verticleOffset. For top, the term can only widen the offset; for bottom, it can only
		// narrow it.
		if((camRotX < 0 && direction > 0) || (camRotX > 0 && direction < 0))
			{
				camRotX = 0;
			}
		
		else if(rotAbsX > verticleOffset)
		{
			camRotX = Mathf.Clamp(camRotX, -verticleOffset, verticleOffset);
		}
		
		 
		// For bottom with a camera term of −2, (8 − 2) × −1 = −6, which puts the trigger 6 units
		// below the robot.
		float offsetVert = (verticleOffset + camRotX) * direction;
		newPos.y = robot.position.y + offsetVert;
		
		if(collidingCount > 0)
		{
			//fix boss man screw up
			float botDistance = Mathf.Abs(robot.position.y - prevPos.y);
			// While the robot stays within offset + 1.5 units of the entry position, the trigger
			// stays at its entry height.
			if(botDistance <= verticleOffset+camRotX+1.5f)
			{
				newPos.y = prevPos.y;
			}
			
			if(top)
			{

				float distABs= Mathf.Abs(newPos.y - cam.transform.position.y);
				// Scrolling up is blocked while the trigger is within the offset distance of the
				// camera's height.
				if(distABs <= Mathf.Abs(offsetVert)){
					Managers.Cam.allowScrollUp = false;
				}
				else
				{
					Managers.Cam.allowScrollUp = true;
				}
				
			}
			else if(bottom)
			{
				float distABs = Mathf.Abs(newPos.y - cam.transform.position.y);
				if(distABs <= Mathf.Abs(offsetVert))
				{
					Managers.Cam.allowScrollDown = false;
				}
				else
				{
					Managers.Cam.allowScrollDown = true;
				}
			}
		}
		mTransform.position = newPos;		
	}
	
	
	void CheckLeftRight()
	{
		
		
		Vector3 newPos = mTransform.position;

		newPos.z = 0;
		newPos.y = robot.position.y;
		
		Vector3 camRot = Managers.Cam.GetCameraRotationMod();
		float camRotX = camRot.y * 0.6f;
		float rotAbsX = Mathf.Abs(camRotX);
		
		// The zeroing rule is the reverse of the vertical one: a term with the same sign as
		// direction is dropped, so the term can only pull the trigger closer to the robot.
		if((camRotX < 0  && direction <  0)|| (camRotX > 0 && direction > 0))
		{
			camRotX = 0;
		}
		else if(rotAbsX > horizontalOffset)
		{
			camRotX = Mathf.Clamp(camRotX, -horizontalOffset, horizontalOffset);
		}
		
		// For right with a camera term of −3, the offset is 11 − 3 = 8 units.
		float offset = horizontalOffset * direction + camRotX;

		newPos.x = robot.position.x + offset;
		
		
		if(collidingCount > 0)
		{
			//fix boss man screw up
			float leftDistance = Mathf.Abs(robot.position.x - prevPos.x);
			if(leftDistance <= Mathf.Abs(offset) + 1.5f)
			{
				newPos.x = prevPos.x;
			}
			
			
			
			// Only clears the flag here; OnTriggerExit is what sets it back to true.
			float camX = cam.transform.position.x + offset;
			
			if(right)
			{
				if(camX >= newPos.x)
				{
					Managers.Cam.allowScrollRight = false;
				}
			}
			else if(left)
			{
				if(camX <= newPos.x)
				{
					Managers.Cam.allowScrollLeft = false;
				}
			}
		}

		mTransform.position = newPos;
	}
	
	void LateUpdate()
	{
		if(top || bottom)
		{
			CheckBotTop();
		}
		else if(left || right)
		{
			CheckLeftRight();
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		
		
		if(col.gameObject.tag == triggerTag)
		{
			if(top)
			{
				Managers.Cam.allowScrollUp = true;
			}
			else if(bottom)
			{
				Managers.Cam.allowScrollDown = true;
			}
			else if(left)
			{
				Managers.Cam.allowScrollLeft = true;
			}
			else if(right)
			{
				Managers.Cam.allowScrollRight = true;
			}
			// collidingCount counts tagged enters minus exits.
			collidingCount-=1;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		
		if(col.gameObject.tag == triggerTag)
		{
			prevPos = transform.position;
			collidingCount += 1;
			
					
			
		}
	}
}
