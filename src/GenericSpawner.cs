/*
 * On start, makes one copy of SpawnObject as a sibling of this spawner, at its local position plus
 * a random offset within ±SpawnRange on each axis; a magenta gizmo marks the spot.
 */
using UnityEngine;
using System;

public class GenericSpawner : MonoBehaviour {

    public Transform SpawnObject;

    public Vector2 SpawnRange;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, 0.25f);
    }

    // Use this for initialization
    void Start () {
        var pos = transform.localPosition;
        pos.x += UnityEngine.Random.Range(-SpawnRange.x, SpawnRange.x);
        pos.y += UnityEngine.Random.Range(-SpawnRange.y, SpawnRange.y);

        Transform piece = Instantiate(SpawnObject) as Transform;
        piece.parent = transform.parent;
        piece.localPosition = pos;
    }

}
