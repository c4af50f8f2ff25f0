/*
 * Zone object in the editor that holds an LEGravity setting and adds no behaviour.
 */
using UnityEngine;

public class LEGravityZone : LEObject 
{
	public LEGravity gravity;
	
	void Start () 
	{
	}
}
