using UnityEngine;

/// <summary>
/// Eye animation ids; the names are states of the eyes' animator.
/// </summary>
public class RobotEyes {
	public static readonly int Idle = Animator.StringToHash("Idle");
	public static readonly int Annoyed = Animator.StringToHash("Annoyed");
	public static readonly int LookAround = Animator.StringToHash("LookAround");
	public static readonly int ThinkLeft = Animator.StringToHash("ThinkLeft");
	public static readonly int Sad = Animator.StringToHash("Sad");
	public static readonly int Aim = Animator.StringToHash("Aim");
	public static readonly int Shoot = Animator.StringToHash("Shoot");
}

/// <summary>
/// Plays the robot's eye animations, by id or by the EyeAnim message.
/// </summary>
public class RobotEyesController : MonoBehaviour {
	
	public Animator eyeAnimator;
	
	public void PlayAnim(int anim) {
		if (eyeAnimator)
			eyeAnimator.Play(anim);
	}
	
	void SetEyeAnim(EyeAnim anim) {
		switch (anim) {
		case EyeAnim.MAD: PlayAnim(RobotEyes.Annoyed); break;
		case EyeAnim.AIM: PlayAnim(RobotEyes.Aim); break;
		case EyeAnim.ROLL: PlayAnim(RobotEyes.LookAround); break;
		case EyeAnim.THINK: PlayAnim(RobotEyes.ThinkLeft); break;
		case EyeAnim.SAD: PlayAnim(RobotEyes.Sad); break;
		default: PlayAnim(RobotEyes.Idle); break;
		}
	}
}
