/*
 * Pairs portals by a shared ID and teleports bodies that carry an LEPortalReceiver from one portal
 * to its partner. FindExitPortal links both ends and colors the portal by its ID. TransportObject
 * moves the body to the partner's exit point, keeps its offset along the portal, rotates its
 * velocity by the angle between the two portals and plays effects. The receiver's in-portal flag,
 * set on arrival and cleared on trigger exit, stops the body from being sent straight back.
 */
using UnityEngine;

public class LEPortal : LEObject {
	
	public int portalID;
	public LEPortal portalExit;
	public bool isExiting = false;
	
	public Transform explosion;
	public Transform exitPos;
	public Material blueMat;
	public Material redMat;
	public Renderer colorObject;
	float totalPortalDelay = 0.6f;
	
	void Start () {
		FindExitPortal();
	}
	public void SetPortalID(int ID)
	{
		portalID = ID;
		FindExitPortal();
	}
	public void FindExitPortal()
	{	
		// Every other portal with the same ID is linked to this one in both directions. When there
		// are more than two, the last one found stays as the exit.
		object[] portal = FindObjectsOfType(typeof(LEPortal)) as Component[];
		foreach(LEPortal p in portal)
		{
			if(p != this && p.portalID == portalID)
			{
				portalExit = p;
				p.portalExit = this;
			}
		}
		// ID 1 gets the red material and every other ID gets blue.
		if(portalID == 1 && colorObject)
		{
			colorObject.material = redMat;
		}
		else if(colorObject)
			colorObject.material = blueMat;
	}
	Vector3 newVel;
	Transform prevParent;
	void TransportObject(Rigidbody rb)
	{
		// A portal with no partner of its ID has nowhere to send the body.
		if(!rb || !portalExit)
			return;
		
		float yDif = 0;
		
		//Cancel the path render if its robot that is going into the portal
		bool hasResetPath = false;
		if(rb.CompareTag("Robot") && Globals.pathRenderer)
		{
			Globals.pathRenderer.EndDrawLine();
			hasResetPath = true;
		}
		
		float speed = rb.velocity.magnitude;
		
		rb.transform.parent = this.transform;
		
		
		// Difference of local z angles, truncated to int, decides whether the vertical offset is
		// mirrored on exit; 270 and -270 are the same turns as -90 and 90.
		int portalFaceDir = (int)(portalExit.transform.localEulerAngles.z - this.transform.localEulerAngles.z);
		
		// A difference of magnitude 179 or 180 mirrors the offset. For example, an exit at 180 and
		// an entry at 0 give 180, so yDif adds the body's y instead of subtracting it.
		if(Mathf.Abs(portalFaceDir) < 179 || portalFaceDir < -180 || portalFaceDir > 180)   
		{
			yDif = (exitPos.localPosition.y - rb.transform.localPosition.y);
		}
		else
		{
			yDif = (exitPos.localPosition.y + rb.transform.localPosition.y);
		}
		// The body is placed at the partner's exit, re-parented so yDif applies in the partner's
		// local space, and then moved under the pool's transform.
		rb.transform.position = portalExit.exitPos.position;

		rb.transform.parent = portalExit.transform;
		
		Vector3 tempRbPos = rb.transform.localPosition;
		tempRbPos.y -= yDif;
		rb.transform.localPosition = tempRbPos;
		rb.transform.parent = PathologicalGames.PoolManager.Pools["GravityCubes"].transform;
		
		
		
		Vector3 newRbVel = rb.velocity.normalized;
		newRbVel.z = 0;
		int dir = (int)transform.eulerAngles.z;
		// With the entry at 90 and the exit at 270 degrees, rotateAmt is 270 - 90 - 180 = 0, so
		// the direction is unchanged. The original speed is then reapplied.
		float rotateAmt = Mathf.Abs(portalExit.transform.eulerAngles.z) - Mathf.Abs(transform.eulerAngles.z) - 180;
		Quaternion q = Quaternion.AngleAxis(rotateAmt, Vector3.forward);
		if(portalFaceDir == 0 && dir == 270) //Special case
		{
			newRbVel.x *= -1;
		}
		Vector3 nv = q*newRbVel;
		rb.velocity = nv * speed;
		
		newVel = rb.velocity;
		
		//Play explosion
		Managers.Effects.SpawnEffect(
			Managers.Effects.portal,
			rb.transform.position,
			explosion.rotation);
		
		//play sfx
		float delayTime = Random.Range(0, 0.3f);
		Managers.Audio.PlayLow(Managers.Audio.enterGravityZoneSFX, 1.2f + delayTime);
		
		LEPortalReceiver lePortalReceiver = rb.GetComponent(typeof(LEPortalReceiver)) as LEPortalReceiver;
		// The flag keeps the exit portal's OnTriggerEnter from sending the body back until
		// OnTriggerExit clears it.
		lePortalReceiver.SetInPortal(true);
		
		portalExit.isExiting = true;
		
		
		if(hasResetPath)
			rb.BroadcastMessage("ResetTrailEffect");
	}
	void OnTriggerEnter(Collider col)
	{
		LEPortalReceiver lePortalReceiver = col.gameObject.GetComponent<LEPortalReceiver>();
		if(!lePortalReceiver)
		{
			// A robot collider may sit on a child object, so the receiver is looked up on its
			// parent.
			if(col.tag == "Robot")
				lePortalReceiver = col.transform.parent.gameObject.GetComponent<LEPortalReceiver>();
		}

		if(lePortalReceiver && !lePortalReceiver.IsInPortal() && explosion)
		{
			Managers.Effects.SpawnEffect(
				Managers.Effects.portal,
				col.transform.position,
				explosion.rotation);
			
			TransportObject(lePortalReceiver.rigidbody);
		}
	}
	void OnTriggerExit(Collider col)
	{
		isExiting = false;
		LEPortalReceiver lePortalReceiver = col.GetComponent<LEPortalReceiver>();
		if(!lePortalReceiver)
		{
			if(col.tag == "Robot")
				lePortalReceiver = col.transform.parent.gameObject.GetComponent<LEPortalReceiver>();
		}
		if(lePortalReceiver)
		{
			lePortalReceiver.SetInPortal(false);
		}
		if(col.transform.tag == "Robot")
		{	
			Managers.Robot.gameObject.SendMessage("FaceToVelocityPortal");
		}
	}
}
