/*
 * Animates a GUI element in and out. StartGUIIntro tweens it from introStartPosition to
 * basePosition, optionally scaling up from zero and fading in. StartGUIOutro tweens it out,
 * scaling to zero and fading, then hides it. Intro and outro tweens ignore Time.timeScale, so they
 * still run while the game is paused, and each start call first kills any running tweens.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIAnimateObject : MonoBehaviour {
	
	public string functionOnIntroComplete = string.Empty;
	public float duration=.5f;
	public float outroDuration=.3f;
	public float delay;
	
	public GameObject decativateOnFinish;
	public bool animatePosition = true;
	private bool hasFinishedIntro = true;
	private bool hasFinishedOutro = true;
	public bool introOutroSame = true;
	
	public GoEaseType easeTypeIntro = GoEaseType.QuadInOut;
	public GoEaseType easeTypeOutro = GoEaseType.QuadInOut;
	
	public bool resetPositionAtIntro = true;
	public bool allowHide = true;
	
	[HideInInspector]
	public Vector3 introStartPosition;
	[HideInInspector]
	public Vector3 outroEndPosition;
	
	private bool ignoreTimeScale;
	[HideInInspector]
	public Vector3 basePosition;
	private Vector3 startScale;
	
	public bool useFade;
	public UIPanel fadePanel;
	public GameObject fadeObject;
	private UISlicedSprite fadeBG;
	private float startFade;
	public bool addBounce = false;
	
	public bool useScale = false;
	public bool hideAtStart = false;
	
	public float fadeValue;
	public GameObject hideParent;
	
	// Use this for initialization
	void Awake () {
		if (allowHide) {
			// basePosition is the intro's target, and it is only taken from the current position
			// when allowHide is set.
			basePosition = transform.localPosition;	
		}
		
		if (useScale) {
			startScale = transform.localScale;
			// Scaled elements start invisible at scale zero; startScale is what the intro grows
			// them back to.
			transform.localScale = Vector3.zero;
		}
		
		
		if (useFade) {
			if (fadePanel) {
				// With a panel, UpdateFade writes fadeValue straight to the panel's alpha; without
				// one, the sprite's starting alpha is saved in startFade and the sprite is made
				// transparent until the intro.
				startFade = 0f;
			} else {
				fadeBG = gameObject.GetComponent<UISlicedSprite>();
				Color color = fadeBG.color;
				startFade = color.a;
				color.a = 0f;
				fadeBG.color = color;
			}
		}
		
		if (!resetPositionAtIntro) {
			transform.localPosition = introStartPosition;
		}
	}
	
	IEnumerator Start() {
		if (hideAtStart) {
			yield return new WaitForSeconds(0.1f);
			gameObject.SetActive(false);
		}
	}
	
	public void StartGUIIntro() {
		if (Time.timeScale == 0) {
			ignoreTimeScale = true;
		}
		
		HOTween.Kill(gameObject.transform);
		HOTween.Kill(this);
		
		Go.killAllTweensWithTarget(transform);
		
		if (useFade) {
			fadeValue = 0f;
			if (fadePanel) {
				fadePanel.alpha = 0f;
			}
			HOTween.To(this, duration,
			       new TweenParms().Prop("fadeValue", 1f).OnUpdate(new TweenDelegate.TweenCallback(UpdateFade)).UpdateType(UpdateType.TimeScaleIndependentUpdate).TimeScale(1.0f)
			       );
		}
		
		if (animatePosition) {
			// The jump to introStartPosition only happens once the last outro has finished, so an
			// intro that interrupts an outro continues from where the element is.
			if (hasFinishedOutro && resetPositionAtIntro) {
				transform.localPosition = introStartPosition;
			}
			AbstractGoTween pos = Go.to(gameObject.transform, duration,
				new GoTweenConfig()
					.localPosition(basePosition, false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.setDelay(delay)
					.setEaseType(easeTypeIntro)
				);
			// IntroComplete fires from the position tween; the scale tween calls it only when
			// position is not animated, so it runs once per intro.
			pos.setOnCompleteHandler((c) => IntroComplete());
		}
		
		if (useScale) {
			transform.localScale = Vector3.zero;
			Go.to(gameObject.transform, duration,
				new GoTweenConfig()
					.scale(startScale, false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.onComplete(c => { if (!animatePosition) IntroComplete(); })
					.setDelay(delay)
					.setEaseType(easeTypeIntro)
				);
		}
		
		hasFinishedIntro = false;
	}
	
	public void StartGUIOutro() {
		if (Time.timeScale == 0) {
			ignoreTimeScale = true;
			delay = 0;
		}
		
		
		HOTween.Kill(gameObject.transform);
		HOTween.Kill(this);
		
		Go.killAllTweensWithTarget(transform);
		
		
		
		if (useFade) {
			fadeValue = 1f;
			HOTween.To(this, outroDuration,
			       new TweenParms().Prop("fadeValue", 0f).OnUpdate(new TweenDelegate.TweenCallback(UpdateFade)).UpdateType(UpdateType.TimeScaleIndependentUpdate).TimeScale(1.0f)
			       );
		}
		
		if (animatePosition) {
			if (introOutroSame) {
				// When intro and outro are the same, the element leaves the way it came in.
				outroEndPosition = introStartPosition;
			}
			Go.to(gameObject.transform, outroDuration,
				new GoTweenConfig()
					.localPosition(outroEndPosition, false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.onComplete(c => Deactivate())
					.setEaseType(easeTypeOutro)
				);
		}
		
		if (useScale) {
			Go.to(gameObject.transform, outroDuration,
				new GoTweenConfig()
					.scale(Vector3.zero, false)
					.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
					.onComplete(c => Deactivate())
					.setEaseType(easeTypeOutro)
				);
		}
		
		hasFinishedOutro = false;
	}
	
	void UpdateFade() {
		if (fadePanel != null) {
			fadePanel.alpha = fadeValue;	
		} else if (fadeBG != null) {
			// Without a panel the sprite fades back up to the alpha Awake read from it.
			Color color = fadeBG.color;
			// For example, a startFade of 0.8 and a fadeValue of 0.5 give an alpha of 0.4.
			color.a = fadeValue * startFade;
			fadeBG.color = color;
		}
	}
	
	public void IntroComplete() {
		hasFinishedIntro = true;
		
		if (functionOnIntroComplete != string.Empty) {
			// The message goes to this object and all its children; DontRequireReceiver stops an
			// error when nothing handles it.
			gameObject.BroadcastMessage(functionOnIntroComplete, SendMessageOptions.DontRequireReceiver);
		}
		
		if (addBounce) {
			Go.killAllTweensWithTarget(gameObject.transform);
			// After killing the intro tweens, starts an endless ping-pong drift of 0.1 units
			// downward, relative to the current position.
			Go.to(gameObject.transform, 1.4f, new GoTweenConfig().position(new Vector3(0, -0.1f, 0f), true).setEaseType(GoEaseType.QuadInOut).setIterations(-1, GoLoopType.PingPong));
		}
	}
	
	void Deactivate() {
		if (allowHide) {
			// When hideParent is set, it is hidden instead of this object, and decativateOnFinish
			// stays active.
			if (hideParent) {
				hideParent.SetActive(false);
			} else {
				gameObject.SetActive(false);
				
				if(decativateOnFinish) {
					decativateOnFinish.SetActive(false);
				}
			}
		}
		// This flag is set even when allowHide is off, so the next intro resets the position.
		hasFinishedOutro = true;
	}
}
