using UnityEngine;

/// <summary>
/// A timer dial: the ring's start and end angles, which the missile timer sweeps.
/// </summary>
public class BuildCircleMesh : MonoBehaviour {
	
	public float startAngle = 0f;
	public float endAngle = 360f;
}
