/*
 * Breakable wall whose look is one child object from breakableTypes, picked by index.
 */
using UnityEngine;

public class LEBreakableWall : LEObject 
{
	public int breakableType = 0;
	public GameObject[] breakableTypes;
	
	void Start () 
	{
	}
	
	public void PauseSection()
	{
	}
	
	public void UnPauseSection()
	{
	}
	
	public void TypeChanged(float type)
	{
		// The float is truncated to an index, so 1.9 selects 1. The old variant is hidden first,
		// and the new index must lie within breakableTypes.
		breakableTypes[breakableType].SetActive(false);
		breakableType = (int)type;
		breakableTypes[breakableType].SetActive(true);
	}
}
