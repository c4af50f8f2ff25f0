/*
 * Dispenses pooled cubes in a repeating cycle. Each cycle waits half of spawnTime, spawns a cube
 * at the spawn point and scales it up from zero, waits the other half, then launches it along the
 * local right axis with random spin. Spawned cubes are tracked in a list so PauseSection can
 * despawn them back to the pool, and cubes report in and out through AddToSpawnList and
 * RemoveFromSpawnList. isHazardActive is checked after each wait, so a pause in the middle of a
 * cycle stops the launch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class CubeDispencer : MonoBehaviour {
	
	public GameObject hazard;
	public GameObject spawnPos;
	public GameObject lastSpawned;
	public GameObject spawnEffect;
	public GameObject cubeEffect;

	List<GameObject> currentSpawnedList;
	
	public float spawnTime = 5;
	public float spawnSpeed = 1;
	
	bool isHazardActive = false;
	
	void Start()
	{
		currentSpawnedList = new List<GameObject>();
	}
	
	public IEnumerator HazardSpawner()
	{
		isHazardActive = true;
		yield return new WaitForSeconds(spawnTime*0.5f);
		if(!isHazardActive)
			yield break;
		// The cube is handed this dispenser through a SetDispencer message.
		lastSpawned = PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].Spawn(hazard.transform, spawnPos.transform.position, Quaternion.identity).gameObject;
		lastSpawned.SendMessage("SetDispencer", this);
		currentSpawnedList.Add(lastSpawned);
		
		// Pooled instances are reused, so any tween left from an earlier spawn is killed and scale
		// and velocity are reset before the new grow-in tween.
		Go.killAllTweensWithTarget(lastSpawned.transform);
		
		lastSpawned.transform.localScale = Vector3.one;
		lastSpawned.rigidbody.velocity =  new Vector3(0,0,0);
		Go.from(lastSpawned.transform, spawnTime * 0.5f, new GoTweenConfig().scale(
			new Vector3(0, 0, 0),
			false).setEaseType(GoEaseType.Linear));
		lastSpawned.transform.position = spawnPos.transform.position;
			
		yield return new WaitForSeconds(spawnTime*0.5f);
		Managers.Audio.Play(Managers.Audio.cubeDispenceSFX, transform.position, 1);
		
		if(!isHazardActive)
			yield break;
		SpawnHazard();
		StartCoroutine("HazardSpawner");
	}
	public void SpawnHazard()
	{
		lastSpawned.rigidbody.velocity =  new Vector3(0,0,0);
		lastSpawned.rigidbody.AddTorque(Random.value*40,Random.value*40,Random.value*40);
		lastSpawned.rigidbody.velocity = transform.TransformDirection(Vector3.right*spawnSpeed);
	}
	public void SetSpeed(float speed)
	{
		spawnSpeed = speed;
	}
	public void SetSpawnTime(float time)
	{
		spawnTime = time;
	}
	
	public void PauseSection()
	{
		if(!isHazardActive)
			return;
		StopCoroutine("HazardSpawner");
		isHazardActive = false;
		if(lastSpawned != null)
		{
			foreach(GameObject go in currentSpawnedList)
			{
				if(go && PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(go.transform))
				{
					Go.killAllTweensWithTarget(go.transform);

					PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].Despawn(go.transform);
				}
			}

			lastSpawned = null;
		}
		currentSpawnedList.Clear();
	}
	
	public void UnPauseSection()
	{
		if(isHazardActive)
			return;
		StartCoroutine("HazardSpawner");
	}
	public void RemoveFromSpawnList(GameObject go)
	{
		if(currentSpawnedList.Contains(go))
			currentSpawnedList.Remove(go);
	}
	public void AddToSpawnList(GameObject go)
	{
		// Cubes are only re-added while the spawner runs, so the list cleared by a pause stays
		// empty until spawning resumes.
		if(isHazardActive)
		{
			if(!currentSpawnedList.Contains(go))
				currentSpawnedList.Add(go);
		}
	}
}
