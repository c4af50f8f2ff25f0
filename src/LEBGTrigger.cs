/*
 * When a collider tagged Robot enters, passes BG_ID to the LEBackgroundGenerator on the
 * LevelGen-tagged object found at start. It then ignores entries until a coroutine re-arms it 1.1
 * s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LEBGTrigger : MonoBehaviour {

    public int BG_ID;

    private bool triggered;
    private LEBackgroundGenerator generator;

    void Start()
    {
        generator = GameObject.FindWithTag("LevelGen").GetComponent<LEBackgroundGenerator>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Robot" && !triggered)
        {
            triggered = true;
			generator.UpdateBG(BG_ID);
            StartCoroutine(DelayReset());
        }
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(1.1f);
        triggered = false;
    }
}
