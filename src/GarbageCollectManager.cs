/*
 * Forces a full garbage collection every frameFreq seconds of scaled time between
 * StartGarbageCollect and EndGarbageCollect, through a coroutine stopped by name.
 */
using UnityEngine;


using System.Collections;

class GarbageCollectManager: MonoBehaviour
{
	public float frameFreq=1;
	
	void Start()
	{
	}
	
	IEnumerator Collect()
	{
		bool loop = true;
		while (loop) 
		{
			System.GC.Collect();
			
			yield return new WaitForSeconds(frameFreq);
		}
	}
	
	public void StartGarbageCollect()
	{
		StartCoroutine("Collect");
	}
	public void EndGarbageCollect()
	{	
		StopCoroutine("Collect");
	}
}
