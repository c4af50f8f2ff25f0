/*
 * Keeps the running score as a scene singleton; IncreaseScore adds the amount and, when a label is
 * assigned, shows "score:" followed by the total.
 */
using UnityEngine;

public class GameScore : MonoBehaviour {
	public float mStageTime;
	public int mStageTrys;
	public int mScore;
	public UILabel mScoreLabel;

	private static GameScore instance = null;
	public static GameScore Instance{
		get{ return instance; }
	}


	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {

	}


	public void IncreaseScore(int amount){
		print("ADD SCORE " + amount);
		mScore += amount;

		if(mScoreLabel){
			mScoreLabel.text = "score:" + mScore.ToString("F0");
		}
	}
}
