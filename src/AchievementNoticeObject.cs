/*
 * Holds the labels of the achievement popup and hands its intro and outro animations to the
 * UIAnimateObject. StartGUIIntro reactivates the object and all its children before the intro
 * plays.
 */
using UnityEngine;

public class AchievementNoticeObject : MonoBehaviour {

	private float duration = .5f;
	public string easeType="spring";
	
	private Vector3 startScale;
	private bool  ignoreTimeScale = false;
	

	public UILabel header;
	public UILabel description;
	public UILabel  moneyValue;
	public UILabel icon;

	
	public Vector3 scaleFrom;
	public float delay = 0f;

	public UIAnimateObject animObj;

	
	// Use this for initialization
	void Start () {
		
	}
	
	void Awake(){
		startScale = transform.localScale;
	}
	
	
	public void StartGUIIntro(){
		gameObject.SetActiveRecursively(true);
		animObj.StartGUIIntro ();	
	
	}
	
	public void StartGUIExit(){
		animObj.StartGUIOutro();
	}
	
	void Deactivate(){
		gameObject.SetActive(false);
	}
}
