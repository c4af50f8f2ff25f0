/*
 * Numbers turrets in the order their Start runs unless an ID was already set. The shared counter
 * resets on each level load.
 */
using UnityEngine;

public class LETurret : LEObject {

	public static int turretCount = 0;
	
	public int turretID = -1;
	// Use this for initialization
	void Start () {
		if(turretID == -1)
			turretID = turretCount;
		turretCount ++;
	}
	void OnLevelWasLoaded()
	{
		turretCount = 0;
	}
}
