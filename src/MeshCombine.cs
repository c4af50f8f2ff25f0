/*
 * Merges every enabled, mesh-bearing MeshFilter under parent into the parent's own filter, adding
 * a MeshFilter and MeshRenderer to parent when missing. Each merged child's renderer is disabled,
 * and the parent takes the material of the first qualifying filter.
 */
using UnityEngine;

public class MeshCombine : MonoBehaviour {
	public void combineMeshes(GameObject parent)
	{
	        MeshFilter theMeshFilter = parent.GetComponent("MeshFilter") as MeshFilter;
	
	        if (theMeshFilter == null)
	        {
	            theMeshFilter = parent.AddComponent("MeshFilter") as MeshFilter;
	        }
	
	        MeshRenderer theMeshRenderer = parent.GetComponent("MeshRenderer") as MeshRenderer;
	
	        if (theMeshRenderer == null)
	        {
	            theMeshRenderer = parent.AddComponent("MeshRenderer") as MeshRenderer;
	        }
	
	        MeshFilter[] meshFilters = parent.GetComponentsInChildren(typeof(MeshFilter)) as MeshFilter[];
	        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
	        int a = 0;
			int first = -1;
			for(int i =0; i < meshFilters.Length; i++)
		    {
		        if (meshFilters[i].sharedMesh == null) continue;
				if (!meshFilters[i].renderer.enabled) continue;
				
				// first may be the parent's own filter, since it is recorded before the parent is
				// excluded.
				if(first == -1) first = i;
				
				
		        // The parent's own filter is left out so its mesh is not merged into itself; a is
		        // the next free combine slot.
		        if (!meshFilters[i].Equals(theMeshFilter))
		        {
		            combine[a].mesh = meshFilters[i].sharedMesh;
		            // Into the parent's local space, where its own filter draws the result.
		            combine[a++].transform = parent.transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
		            meshFilters[i].renderer.enabled = false;
		        }
		    }
		    theMeshFilter.mesh.CombineMeshes(combine);
		    if (first != -1)
		        theMeshFilter.renderer.material = meshFilters[first].renderer.material;
	}
}
