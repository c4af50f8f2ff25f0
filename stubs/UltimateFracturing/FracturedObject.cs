// Stand-in for the Ultimate Fracturing plug-in (physics, not simulated here): logs; the object stays.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
	public void Explode(Vector3 position, float force) { Debug.Log("FracturedObject: explode " + name); }
}
