/*
 * Plays animSeq once on the robot sprite, naming each frame baseName plus the entry and holding it
 * 0.9 s of scaled time before a new coroutine shows the next. After the last entry it stops,
 * leaving frameIndex at animSeq.Length.
 */
using System.Collections;
using UnityEngine;

public class RobotLookAnimation : MonoBehaviour
{

    public UISprite robot;
    private int frameIndex = 0;

    private string[] animSeq = {
        "1",
        "2",
        "1"
    };
    private string baseName = "robot_A_0";

    // Use this for initialization
    void Start()
    {
        robot = gameObject.GetComponent<UISprite>();

    }

    void RobotAnimation()
    {
        StartCoroutine(StartRobotAnimation());
    }

    IEnumerator StartRobotAnimation()
    {
        robot.spriteName = baseName + animSeq[frameIndex];
        robot.MakePixelPerfect();

        yield return new WaitForSeconds(0.9f);
        frameIndex++;

        if (frameIndex < animSeq.Length)
        {
            StartCoroutine(StartRobotAnimation());
        }
    }
}
