using UnityEngine;

/// <summary>
/// A generated level section. nextSpawnLocation is where the following section attaches.
/// </summary>
public class LELevelSection : MonoBehaviour
{
	public Vector3 nextSpawnLocation;
	public static Vector3 currentSpawnOffset;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SetNextSpawnPosition(Vector3 localOffset){
		nextSpawnLocation = localOffset;
	}
}
