/*
 * An empty component whose Start method does nothing.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour 
{
	void Start () 
	{
		
	
	}
}
