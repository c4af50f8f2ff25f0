/*
 * Editor-only marker: draws a red sphere of radius 0.8 at this point and a 10-unit ray along its
 * local up.
 */
using UnityEngine;

public class CannonCameraPoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.8f);

        Vector3 normal = transform.TransformDirection(Vector3.up) * 10;
        Gizmos.DrawRay(transform.position, normal);
    }
}
