/*
 * When a collider tagged Robot enters, this trigger tells the LevelGenerator on the
 * LevelGen-tagged object to update backgrounds for BG_ID. It then ignores further entries until a
 * coroutine clears the flag 1.1 s later.
 */
using UnityEngine;
using System.Collections;

public class BGTrigger : MonoBehaviour {

    public int BG_ID;

    private bool triggered;
    private LevelGenerator generator;

    void Start()
    {
        if (GameObject.FindWithTag("LevelGen"))
        {
            generator = GameObject.FindWithTag("LevelGen").GetComponent<LevelGenerator>();
        }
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
