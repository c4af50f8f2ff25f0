/*
 * A serializable record of a name, an ID and two floats.
 */
using System;

[Serializable]
public class RobotSetting{
	public string Name;
	public int ID;
	public float Mass;
	public float AngleDrag;
}
