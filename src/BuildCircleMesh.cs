using UnityEngine;

/// <summary>
/// A timer dial: the ring's start angle, which the missile timer sweeps.
/// </summary>
public class BuildCircleMesh : MonoBehaviour {
	
	public float startAngle = 0f;
}
