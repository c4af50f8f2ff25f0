/*
 * Applies a set acceleration to its rigidbody every physics step while switched on. Start replaces
 * the global Physics.gravity, which acts on all bodies, only when useDownGrav is set.
 */
using UnityEngine;

public class Gravity : MonoBehaviour {

	Vector3 vCurGravity;
	
	float fMaxVelocity = 25.0f;	
	bool isOn = true;
	
	Rigidbody m_rigidbody;
	
	public bool AllowColorChange = true;
	
	public bool useDownGrav;
	
	void OnEnable(){
		m_rigidbody = rigidbody;
	}
	
	void Start() {
		if(useDownGrav) {
			isOn = true;
			Physics.gravity = new Vector3(0, -10, 0);
		}
	}
	
	public void SetGravity2(Vector3 grav){
		
		SetGravity(grav, false);
		
	}
	
	public void SetGravity(Vector3 grav, bool dampen){
		
		if(dampen){
			// Dampening keeps 70% of the vertical speed, so a y of 10 becomes 7.
			Vector3 temp = m_rigidbody.velocity;
			temp.y *= 0.7f;
			m_rigidbody.velocity = temp;
		}
		
		vCurGravity = grav;
		isOn = true;
		
	}
	public void ReverseGravity() {
		// Only x and y flip; z keeps its sign.
		vCurGravity.y *= -1.0f;
		vCurGravity.x *= -1.0f;
	}
	
	public Vector3 GetGravity(){
		return vCurGravity;
	}
	
	public bool GetIsOn(){
		return isOn;
	}
	
	public void TurnOn() {
		isOn = true;
	}
	
	public void TurnOff() {
		isOn = false;
	}
	
	public void ResetGravity(){
		vCurGravity = Vector3.zero;
	}
	
	void FixedUpdate() {
		
		if(!isOn){
			return;
		}
		
		if(m_rigidbody) {
			// Acceleration mode ignores mass, so a light cube falls as fast as a heavy one.
			m_rigidbody.AddForce(vCurGravity, ForceMode.Acceleration);
		}
	}
		
}
