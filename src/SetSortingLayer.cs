/*
 * Applies the set sorting layer name and order to this object's renderer at start, in edit mode
 * too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour {

	public string layerName;
	public int sortOrder;
	
	void Start () 
	{
		renderer.sortingLayerName = layerName;
		renderer.sortingOrder = sortOrder;
	}
}
