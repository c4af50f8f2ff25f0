/*
 * Marks this object's position in the Scene view with a magenta wire sphere of radius 0.25.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour {

	void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
