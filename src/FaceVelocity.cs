/*
 * Turns a rigidbody's object so that its up axis points along its velocity. FaceToVelocity and
 * FaceToVelocityPortal do this once on request; FixedUpdate does it every physics step while
 * allowUpdate is set by startActive or SetFaceVelocity. GetPreviousVelocity returns the velocity
 * saved at the end of the last FixedUpdate.
 */
using UnityEngine;

public class FaceVelocity : MonoBehaviour
{
	
	private Vector3 previousVelocity;
	private Rigidbody m_rigidbody;
	public bool startActive;
	private bool allowUpdate;
	
	void Start()
	{
		if(startActive)
		{
			allowUpdate = true;
		}
		m_rigidbody = rigidbody;
	}
	
	public void SetFaceVelocity(bool allow)
	{
		allowUpdate = allow;
	}
	
	public void FaceToVelocityPortal()
	{
		
		Vector3 velocity = m_rigidbody.velocity;
		// Multiplying by FromToRotation(up, velocity) turns the current up axis onto the velocity.
		// Zeroing the angular velocity stops physics spinning the object away again.
		transform.rotation = Quaternion.FromToRotation(transform.up, velocity) * transform.rotation;
		
		// Keeps only the z angle so the object turns only in the 2D plane. Angles above 180 are
		// written as negative, so 270 becomes −90.
		if(transform.rotation.eulerAngles.z < 180)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0,0, transform.rotation.eulerAngles.z));
		}
		else
		{
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z - 360));			
		}
		
		m_rigidbody.angularVelocity = Vector3.zero;
		
	}
	
	public void FaceToVelocity()
	{
		
		Vector3 velocity = m_rigidbody.velocity;
		transform.rotation = Quaternion.FromToRotation(transform.up, velocity) * transform.rotation;
		m_rigidbody.angularVelocity = Vector3.zero;

	}

	private void UpdateToFaceVelocity()
	{	
		if(m_rigidbody.velocity != Vector3.zero)
		{
					
			Vector3 velocity = m_rigidbody.velocity;
			
			// Quaternion.Lerp clamps t, so at Time.time 5 it rotates halfway, and from 10 seconds
			// of game time on it turns fully each step.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.FromToRotation(transform.up, velocity) * transform.rotation, Time.time * 0.1f);
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z));
			m_rigidbody.angularVelocity = Vector3.zero;
			
		}
	}
	
	public Vector3 GetPreviousVelocity()
	{
		return previousVelocity;
	}
	
	void FixedUpdate()
	{
		if(allowUpdate)
		{
			UpdateToFaceVelocity();
		}
		// Saved after the rotation, so a caller inside the next FixedUpdate sees the previous
		// step's velocity.
		previousVelocity = rigidbody.velocity;
	}
}
