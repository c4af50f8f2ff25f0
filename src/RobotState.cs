/*
 * Precomputed Animator hashes for the robot, so callers pass ints instead of hashing strings on
 * every call.
 */
using UnityEngine;

public class RobotState{

    /// <summary>
    /// Parameter hashes, such as the Collide trigger passed to SetAnimationTrigger; each string
    /// must match the controller's name exactly, or the hash matches nothing.
    /// </summary>
    public static readonly int Idle = Animator.StringToHash("Idle");
    public static readonly int Waiting = Animator.StringToHash("Waiting");
    public static readonly int Aim = Animator.StringToHash("Aim");
    public static readonly int Flying = Animator.StringToHash("Flying");
    public static readonly int Collide = Animator.StringToHash("Collide");
    public static readonly int MenuIntro = Animator.StringToHash("MenuIntro");
    public static readonly int WinIntro = Animator.StringToHash("WinIntro");
    public static readonly int Lose = Animator.StringToHash("Lose");

    /// <summary>
    /// Full-path Base layer state hashes, such as AimAnim and FlyingAnim, which are passed to
    /// ForceAnimationPlay.
    /// </summary>
    public static readonly int IdleAnim = Animator.StringToHash("Base.idle_01");
    public static readonly int CollideAnim = Animator.StringToHash("Base.collision_01");
    public static readonly int AimAnim = Animator.StringToHash("Base.aim");
    public static readonly int FlyingAnim = Animator.StringToHash("Base.flying");
    //end of Base layer

    public static readonly int Nod = Animator.StringToHash("Nod");
    public static readonly int FistPump = Animator.StringToHash("FistPump");

    //Equip Layer
    public static readonly int EquipHead = Animator.StringToHash("EquipHead");
    public static readonly int EquipEar = Animator.StringToHash("EquipEar");
    public static readonly int EquipRocket = Animator.StringToHash("EquipRocket");
    public static readonly int EquipFace = Animator.StringToHash("EquipFace");
}
