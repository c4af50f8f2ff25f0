using UnityEngine;

/// <summary>
/// The robot's rocket: hovering turns its flame on.
/// </summary>
public class RobotRocketController : MonoBehaviour {
	
	public ParticleSystem flame;
	public bool isHovering;
	
	public void StartHover() {
		isHovering = true;
		if (flame)
			flame.enableEmission = true;
	}
}
