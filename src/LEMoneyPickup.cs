/*
 * Money pickup placed in the editor; it adds no behaviour to LEObject.
 */
using UnityEngine;

public class LEMoneyPickup : LEObject 
{
	void Start () 
	{
	}
}
