/*
 * Drives an achievement popup through NoticeManager. post shows the shared AchievementNoticeObject
 * and queues this item. drawNotice fills the popup's labels and starts the intro once.
 * shouldContinueDisplaying starts the exit once the base timer ends. calculateBoxOrigin only
 * serves as a timer that flips the animation flags, which keeps the notice alive about one second
 * past its duration.
 */
using UnityEngine;



public class AchievementNoticeItem : NoticeItem {

	private bool startedExit = false;
	private bool startedIntro = false;	
	protected bool animatedIn = false;
	protected bool animatedOut = false;
	
	public void post(){
		NoticeManager.Instance.achievementNoticeObject.gameObject.SetActive(true);
		startedExit = false;
		startedIntro =false ;
		DisplayDuration = 2;
		NoticeManager.Instance.postNotice(this);
	}

	public override bool shouldContinueDisplaying (){
		// startedExit lets the outro fire only once, and returning true until animatedOut is set
		// keeps the item alive while the outro plays.
		if(!startedExit && !base.shouldContinueDisplaying()){
			startedExit = true;
			NoticeManager.Instance.achievementNoticeObject.StartGUIExit();
		}
		return (!animatedOut) || base.shouldContinueDisplaying();
	}
	public override void reset (){
		animatedIn = false;
		animatedOut = false;
		base.reset ();
	}
	
	public override void drawNotice (){
		base.drawNotice ();
		
		if(!startedIntro){
			NoticeManager.Instance.achievementNoticeObject.header.text=Title.ToLower();
			NoticeManager.Instance.achievementNoticeObject.description.text= Message.ToLower();
			NoticeManager.Instance.achievementNoticeObject.moneyValue.text= "+" + MoneyValue ;
			Debug.Log("START INTRO");
			startedIntro = true;
			NoticeManager.Instance.achievementNoticeObject.StartGUIIntro();
		}

	}
	
	protected override void calculateBoxOrigin (float boxHeight, float boxWidth, out float boxX, out float boxY)
	{
		boxX=0f;
		boxY=0f;
		
		if(!animatedIn){
			if(ElapsedDisplayDuration >= 1f){
				animatedIn = true;
			}

		}else if((!base.shouldContinueDisplaying()) && !animatedOut){
			
			// Example: with DisplayDuration 2, an elapsed time of 3.0 gives 1.0 and sets
			// animatedOut.
			float timeLeft = ElapsedDisplayDuration-DisplayDuration;
			
			if(timeLeft >= 1f){
				animatedOut = true;
			}
		}
	}
}
