/*
 * A pooled coin that spins while active. On first contact with a Robot-tagged collider it counts
 * the coin, plays a rising-pitch sound, reports the money, hides its visuals and records itself in
 * Globals.CollectedCoins. CoinCollected later returns it to the pool, while ReSpawn restores it in
 * place and takes the money back.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MoneyPickup : MonoBehaviour
{
	public GameObject visuals;
	LESectionContainer container;
	AbstractGoTween _TweenMove;
	AbstractGoTween _TweenRot;
	/// <summary>
	/// Stops the same coin from counting twice while it is hidden but still in the scene.
	/// </summary>
	bool hasBeenCollected = false;
	Vector3 startRotation;


	void Awake ()
	{
		startRotation = transform.localEulerAngles;
	}	
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.CompareTag("Robot") && !hasBeenCollected)
		{
			Globals.moneyEarnedSinceLastCannon++;
			// Pitch rises 0.08 per coin since the last cannon; the third coin gives 0.9 + 0.24 =
			// 1.14.
			float pitch = 0.9f+(Globals.moneyEarnedSinceLastCannon*.08f);
			Managers.Audio.Play(Managers.Audio.getCoinSFX, pitch);
			
			Managers.Game.SubState.gameObject.BroadcastMessage("UpdateMoney", 1, SendMessageOptions.DontRequireReceiver);
			
			Globals.CollectedCoins.Add(this);
			Managers.Effects.SpawnEffect(Managers.Effects.pickupCoin,transform.position,Quaternion.identity);
	
			PauseSection();
			visuals.SetActive(false);
			hasBeenCollected = true;
		}
	}
	
	IEnumerator StartBounce()
	{
		if (_TweenRot!=null)
		{
			_TweenRot.play();
		}
		else
		{
			Go.killAllTweensWithTarget(visuals.transform);
			visuals.transform.eulerAngles = Vector3.zero;
			// An endless linear spin (iterations -1); it starts paused and plays after a random
			// delay of up to 1.5 s, so coins do not turn in step.
			_TweenRot = Go.to(	visuals.transform, 4f,
				                new GoTweenConfig()	.rotation(new Vector3(0,360-transform.eulerAngles.y,0),true)
				                                    .setEaseType(GoEaseType.Linear)
				                                    .setIterations(-1));
			_TweenRot.pause();

			yield return new WaitForSeconds(Random.Range(0f,1.5f));
			_TweenRot.play();
		}
	}
	
	public void CoinCollected()
	{
		visuals.SetActive(true);
		PoolManager.Pools[_GameSaveLoad.poolName].Despawn(transform);
		Managers.Game.SubState.SendMessage("UpdateHeader");
	}

	public void ReSpawn()
	{
		hasBeenCollected = false;
		Globals.moneyEarnedThisRound--;
		visuals.SetActive(true);
		UnPauseSection();
		Managers.Game.SubState.SendMessage("UpdateHeader",SendMessageOptions.DontRequireReceiver);
	}

	public void SetSectionContainer(LESectionContainer sc)
	{
		container = sc;
	}

	void OnSpawned()
	{
		hasBeenCollected = false;
		StartCoroutine(StartBounce());
	}
	
	/// <summary>
	/// Killing the tween and nulling it makes the next OnSpawned build a fresh one; the coin also
	/// leaves its section container.
	/// </summary>
	void OnDespawned()
	{
		Go.killAllTweensWithTarget(visuals.transform);
		_TweenRot = null;
		if (container)
		{
			container.Remove(gameObject);
		}
	}

	public void PauseSection()
	{
		if (_TweenRot!=null)
		{
			_TweenRot.pause();
		}
	}	
	
	public void UnPauseSection()
	{
		if (_TweenRot!=null)
		{
			_TweenRot.play();
		}
	}
}
