/*
 * Marks a turret spot in the editor with a white sphere gizmo of radius 0.8.
 */
using UnityEngine;

public class TurretSpawner : MonoBehaviour
{
    public GameObject turret;

    void Awake()
    {
    }

    void Start()
    {

    }

	void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
		Gizmos.DrawSphere(transform.position, 0.8f);
    }
}
