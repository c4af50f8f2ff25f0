/*
 * On start, puts this renderer on the named sorting layer at sortOrder.
 */
using UnityEngine;

public class SetSortLayer : MonoBehaviour
{

	public string sortLayer = "Default";
	public int sortOrder;

	
	// Use this for initialization
	void Start ()
	{
		renderer.sortingLayerName = sortLayer;
		renderer.sortingOrder = sortOrder;
	}
	

}
