/*
 * StartRotation turns the object 180 degrees about y, relative to its rotation, every 3 s with
 * linear easing, looping forever as an inverse yoyo.
 */
using UnityEngine;
using Holoville.HOTween;

public class RotateStar : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void StartRotation()
    {
        HOTween.To(gameObject.transform, 3, new TweenParms().Prop("rotation", new Vector3(0, 180, 0), true).Ease(EaseType.Linear).Loops(-1, LoopType.YoyoInverse));
    }
}
