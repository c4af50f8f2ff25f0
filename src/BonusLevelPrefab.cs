/*
 * After StartDelayedRemove is called, this checks once a second and destroys the piece once the
 * robot's x is more than 100 units past it. Otherwise the coroutine starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusLevelPrefab : MonoBehaviour {

    public Difficulty difficulty;

    public float spawnVarianceY = 0;

    // Use this for initialization
    void Start()
    {
    }

    public void StartDelayedRemove()
    {
        StartCoroutine(DelayRemove());
    }

    IEnumerator DelayRemove()
    {
        yield return new WaitForSeconds(1.0f);
        var dis = (Managers.Robot.transform.position.x - transform.position.x);
        if (dis > 100)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(DelayRemove());
        }

    }
}
