/*
 * Spawns a hazard prefab near a spawn point on a repeating timer, jittering its position and size,
 * sending it along negative z with spin, and growing it from zero scale with a tween. The spawner
 * coroutine starts a new copy of itself after each spawn, so pausing stops the chain and unpausing
 * starts a fresh one.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class AsteroidHazard : MonoBehaviour {
	
	public GameObject hazard;
	public GameObject spawnPos;
	public GameObject lastSpawned;
	
	public float spawnTime = 5;
	public float spawnSpeed = 1;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("HazardSpawner");
	}
	
	public IEnumerator HazardSpawner()
	{
		// With spawnTime 5, each wait falls between 4.5 and 5.5 seconds.
		float timeMod =  Random.Range(-0.5f, 0.5f);
		yield return new WaitForSeconds(spawnTime + timeMod);
		SpawnHazard();
		StartCoroutine("HazardSpawner");
	}
	public void SpawnHazard()
	{
		lastSpawned = (GameObject)Instantiate(hazard, spawnPos.transform.position, Quaternion.identity);
		float newScale = Random.Range(1.3f, 2.5f);
		Vector3 finalScale = new Vector3(newScale, newScale, newScale);
		// It starts at zero so the HOTween call below grows it to finalScale over one second.
		lastSpawned.transform.localScale = Vector3.zero;
		Vector3 pos = lastSpawned.transform.position;
		pos.x += Random.Range(-1.5f, 1.5f);
		pos.y += Random.Range(-1.5f, 1.5f);
		lastSpawned.transform.position = pos;
		
		lastSpawned.rigidbody.velocity = new Vector3(0,0,-spawnSpeed);
		lastSpawned.rigidbody.AddTorque((pos.x+newScale)*40,newScale*40,0);
		HOTween.To(lastSpawned.transform, 1.0f, new TweenParms().Prop("localScale", finalScale).Ease(EaseType.EaseInOutQuad));
		Destroy(lastSpawned, 8);
	}
	public void PauseSection()
	{
		if(lastSpawned != null)
			Destroy(lastSpawned);
		StopCoroutine("HazardSpawner");
	}
	public void UnPauseSection()
	{
		StartCoroutine("HazardSpawner");
	}
}
