/*
 * Magnet object placed in the editor; it adds no behaviour to LEObject.
 */
using UnityEngine;

public class LEMagnet : LEObject 
{
	void Start () 
	{
	}
}
