/*
 * Zone object in the level editor; it adds no behaviour to LEObject.
 */
using UnityEngine;

public class LEDestroyCubeZone : LEObject 
{
	void Start () 
	{
	}
}
