using UnityEngine;

/// <summary>
/// The robot's rocket: hovering turns its flame on.
/// </summary>
public class RobotRocketController : MonoBehaviour {
	
	public ParticleSystem flame;
	
	public void StartHover() {
		if (flame)
			flame.enableEmission = true;
	}
}
