/*
 * Half a second after start, it bakes the shared meshes of every object tagged theTag into one new
 * mesh on this object's MeshFilter and deactivates the originals.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CombineMesh : MonoBehaviour {

	public string theTag = "MeshCombine1";
	
	// Use this for initialization
	void Start () {
		StartCoroutine("DoCombine");
	}
	
	IEnumerator DoCombine(){
		yield return new WaitForSeconds(0.5f);

		GameObject[] goMeshes = GameObject.FindGameObjectsWithTag(theTag);
		CombineInstance[] combine = new CombineInstance[goMeshes.Length];
		int i = 0;
		foreach (GameObject go in goMeshes)
		{
		    MeshFilter mf = go.GetComponent<MeshFilter>();
		    combine[i].mesh = mf.sharedMesh;
		    // The combined vertices are in world space, so they are drawn in place only when this
		    // object has an identity transform.
		    combine[i].transform = mf.transform.localToWorldMatrix;
		    
		    mf.gameObject.active = false;
		    i++;
		}
		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		gameObject.active = true;
	}
}
