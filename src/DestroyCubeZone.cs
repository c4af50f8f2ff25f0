/*
 * Sends DestroyCube to any object tagged GravityCube that touches the zone, by trigger or by
 * collision, but only once the XML level has loaded. On spawn, after a random delay of 0.1 to 0.4
 * s, it caches the cube pool and turns its center model according to the grandparent's z angle.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class DestroyCubeZone : MonoBehaviour {

	Vector3 baseNormal;
	public GameObject centerModel;
	private bool hasPlayerHit = false;
	
	private SpawnPool cubesPool;
	
	void OnSpawned(){
		
		
		StartCoroutine(Init());
	}
	
	public IEnumerator Init(){
		
		float val = Random.Range(0.1f, 0.4f);
		yield return new WaitForSeconds(val);
		
		if(cubesPool == null){
			cubesPool = PoolManager.Pools[_GameSaveLoad.poolName];
		}
		
		Vector3 newRot = centerModel.transform.localEulerAngles;
		Vector3 parentRot = transform.parent.parent.eulerAngles;
		
		// eulerAngles run from 0 to 360, so only a z within 0.1 of zero sets y to 360; any other
		// angle sets x.
		if(parentRot.z > -0.1f && parentRot.z < 0.1f){
			newRot.y = 360;
		}
		else {
			newRot.x = 360;
		}
		centerModel.transform.localEulerAngles = newRot;
	}

	void OnTriggerEnter(Collider col){
		
		if(!_GameSaveLoad.isXMLLoaded){
			return;
		}
			
		if(col.transform.tag == "GravityCube") {
			
			DestroyCube(col.gameObject);
		}
		
	}
	
	void OnCollisionEnter(Collision col){
		
		if(!_GameSaveLoad.isXMLLoaded){
			return;
		}
		
		// This runs for every collision, not only for cubes.
		Managers.Robot.SetPreviousVelocity();
		
		if(col.transform.tag == "GravityCube") {
		
			DestroyCube(col.gameObject);
		}
	
	}
	
	private void DestroyCube(GameObject cube){
		cube.SendMessage("DestroyCube");
	}
	
	void PauseSection(){
		
	}
	
	void UnPauseSection(){
		
	}

}
