using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Contains no behaviour.
/// </summary>
public class LEDynamicPropController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
