/*
 * Asteroid hazard placed in the level editor; it adds no behaviour to LEObject.
 */
using UnityEngine;

public class LEAsteroidHazard : LEObject 
{
	void Start () 
	{
	}
}
