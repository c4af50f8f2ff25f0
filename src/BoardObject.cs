/*
 * Gives a board piece a type, a base score and tweened moves to its parent's local origin. When
 * matched, it scores by match length plus GameBoard's current chain count. It then darkens, waits,
 * reports the score to GameScore, spawns an optional effect and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BoardObject : MonoBehaviour {
	public BOType mType;
	public int mBaseScore = 100;
	public Transform destroyEffect;
	protected bool isAnimatingOut;
	protected int multipliedScore;

	// Use this for initialization
	void Start () {
	
	}

	public void GoToCenter(){
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", Vector3.zero,
			"islocal", true,
			"easeType", "easeInOutQuad",
			"time", .5f));
	}
	
	public void GoToCenterCollapse(float time){
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", Vector3.zero,
			"islocal", true,
			"easeType", "easeOutBounce",
			"time", time));
	}

	public bool CompareType(BOType type){
		if(mType == type){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example: with mChainLoops 1, matchLength 3 and mBaseScore 100, the score is (1 + 3) * 100 =
	/// 400. A later call during the fade overwrites the score but starts no second coroutine.
	/// </summary>
	public virtual void Matched(int matchLength){
		multipliedScore = (GameBoard.Instance.mChainLoops + matchLength) * mBaseScore;
		if(!isAnimatingOut){
			StartCoroutine(AnimateOut());
		}
	}

	public IEnumerator	AnimateOut(){
		isAnimatingOut = true;
		Renderer r = gameObject.GetComponentInChildren<Renderer>();
		r.material.color = r.material.color / 2;
		yield return new WaitForSeconds(.2f);
		GameScore.Instance.IncreaseScore(multipliedScore);
		if(destroyEffect){
			Instantiate(destroyEffect, transform.position, Quaternion.identity);
		}
		if(gameObject){
			Destroy(gameObject);
		}
	}
}
