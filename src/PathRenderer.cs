/*
 * Records the path of a thrown object and can redraw the last saved throw as a trail of pooled
 * markers. StartDrawLine begins sampling the target's position. UpdateLine adds points whenever
 * the target has moved a segment past the last point, then reschedules itself through
 * CallUpdateLine. EndDrawLine saves the points to Persistence under the active level name. Init
 * redraws the saved path only if the last throw was in this level and reveals the markers one by
 * one, while HidePath and RemovePath despawn them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
public class PathRenderer : MonoBehaviour {
    /// <summary>
    /// Markers spawned from the pool for the displayed path; every hide or remove clears the list.
    /// </summary>
    List<Transform> pointTransforms = new List<Transform>();

    Material lineMaterial;
    Material prevLineMaterial;
    List<Vector3> linePoints;
    public Transform motionLineEnd;
    Transform target;
    int index;
    public bool allowPathRenderer = true;
    bool hasStarted;
    bool hasEnded;
    public Transform lineModel;
    static string previousLevel;

    /// <summary>
    /// Minimum spacing between recorded points, compared in squared form so no square root is
    /// taken.
    /// </summary>
    float minLineSegment = 0.8f;
    Vector3 lastFrameVelocity;

	void Awake () {
        Globals.pathRenderer = this; 
	}

    public void Init() {

        // Shows nothing when the saved throw belongs to a different level.
        if (Managers.Persistence.lastThrownName != Managers.Level.ActiveLevelName) {
            return;
        }

        print("INIT PATH");
        // Despawns any markers left from an earlier call, without animation, before spawning new
        // ones.
        HidePath(false);
        if (Managers.Persistence != null) {

            List<Vector3> vectors = Managers.Persistence.GetThrowVectors();
            for (int i = 0; i < vectors.Count; i++) { 
                Transform NewLinePoint = PoolManager.Pools[_GameSaveLoad.poolName].Spawn(lineModel, vectors[i], lineModel.rotation);
                pointTransforms.Add(NewLinePoint);
                NewLinePoint.localScale = Vector3.one;
                // Markers spawn hidden, and AnimateShowPath switches them on in order.
                NewLinePoint.gameObject.SetActive(false);
                    if (i == vectors.Count - 1) {
                // The final point, where the throw ended, is drawn 1.7 times larger.
                NewLinePoint.localScale *= 1.7f;
                    }
            }
        }

        StartCoroutine("AnimateShowPath");
        
    }

    public IEnumerator AnimateHidePath() {

        if (Managers.Persistence != null) {

            // Works from the last marker back to the first, despawning two per wait. For example,
            // five markers (count 4) go as indices 4 and 3, then 2 and 1, then 0.
            int count = pointTransforms.Count - 1;
            int i = 0;
            while (i <= count) {
                // IsSpawned avoids despawning a marker that HidePath or RemovePath has already
                // returned to the pool.
                if (PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(pointTransforms[count - i])) {
                PoolManager.Pools[_GameSaveLoad.poolName].Despawn(pointTransforms[count - i]);
                }
                i++;

                if (i <= count && PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(pointTransforms[count - i])) {
                PoolManager.Pools[_GameSaveLoad.poolName].Despawn(pointTransforms[count - i]);
                }
                yield return new WaitForSeconds(0.0001f);
                i++;
            }

        }
        pointTransforms.Clear();
    }





    public IEnumerator AnimateShowPath() {
        // Stops any hide still running so it does not despawn markers being revealed.
        StopCoroutine("AnimateHidePath");
        yield return new WaitForSeconds(0.01f);
        if (pointTransforms != null) {
            foreach (Transform t in pointTransforms) {
                yield return new WaitForSeconds(0.0001f);
                t.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// With animate set, markers despawn gradually through AnimateHidePath; otherwise they all
    /// despawn at once.
    /// </summary>
    public void HidePath(bool animate) {
        StopCoroutine("AnimateShowPath");
        if (animate) {
            StartCoroutine("AnimateHidePath");
        } else {
            StopCoroutine("AnimateHidePath");

            if (Managers.Persistence != null) {
                foreach (Transform t in pointTransforms) {
                    if (PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(t)) {
                        PoolManager.Pools[_GameSaveLoad.poolName].Despawn(t);
                    }
                }
            }
            pointTransforms.Clear();
        }
    }

    public void RemovePath() {
        StopCoroutine("AnimateShowPath");
        StopCoroutine("AnimateHidePath");

        if (Managers.Persistence != null) {
            foreach (Transform t in pointTransforms) {
                if (PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(t)) {
                    PoolManager.Pools[_GameSaveLoad.poolName].Despawn(t);
                }
            }
        }
        pointTransforms.Clear();
    }


    public void StartDrawLine(Transform trg) {

        if(!allowPathRenderer) return;

        index = 0;
        target = trg;
        hasStarted = true;

        linePoints = new List<Vector3>();
        // The list is seeded with two copies of the start position.
        linePoints.Add(target.position);
        linePoints.Add(target.position);
        index = 2;
        hasEnded = false;
        // Marks this level as owning the saved throw, which Init checks later.
        Managers.Persistence.lastThrownName = Managers.Level.ActiveLevelName;
        UpdateLine();
    }

    public void EndDrawLine() {
        // Prevents saving twice, since only StartDrawLine resets hasEnded.
        if (hasEnded) return;
        target = null;
        Managers.Persistence.SetThrownVectors(linePoints, Managers.Level.ActiveLevelName);
        // Cancels the pending tick, and UpdateLine also returns on hasEnded in case one still
        // fires.
        StopCoroutine("CallUpdateLine");
        hasEnded = true;
    }

    void UpdateLine() {
        if (!target || hasEnded) return;

        // See if we've reached the desired length
        Vector3 store = linePoints[linePoints.Count - 1] - target.position;
        float sqrMag = store.sqrMagnitude;
        // The target has not moved a full segment yet, so its velocity is recorded and the check
        // runs again shortly.
        if (sqrMag < minLineSegment * minLineSegment) {
            lastFrameVelocity = target.rigidbody.velocity;
            StartCoroutine("CallUpdateLine");
            return;
        }

        // Move points back enough spaces to allow us to make the line 
        List<Vector3> newLinePoints = new List<Vector3>();
        Vector3 distAway = linePoints[linePoints.Count - 1] - target.position;
        Vector3 dirVectorForLast = distAway.normalized;
        // Steps 0.7 units (minLineSegment minus 0.1) from the last point toward the target.
        Vector3 newPoint = linePoints[linePoints.Count - 1] - dirVectorForLast * (minLineSegment - 0.1f);
        newLinePoints.Add(newPoint);
        store = newPoint - target.position;
        sqrMag = store.sqrMagnitude;
        // While still over a segment away, keeps stepping 0.7 toward the target for up to 13 more
        // points. It stops within about 0.73 units or when the velocity differs from the last
        // sample, with i = 100 ending the loop. For a target 3 units ahead, points go at 0.7, 1.4,
        // 2.1 and 2.8.
        if (sqrMag > minLineSegment * minLineSegment) {
            for (int i = 0; i < 13; i++) {
                newPoint -= dirVectorForLast * (minLineSegment - 0.1f);
                newLinePoints.Add(newPoint);
                store = newPoint - target.position;
                sqrMag = store.sqrMagnitude;
                if (sqrMag < minLineSegment * minLineSegment - 0.1f || lastFrameVelocity != target.rigidbody.velocity) i = 100;
            }
        }

        // Save off the existing line points 
        Vector3[] oldPoints = linePoints.ToArray(); 
        int numOld = linePoints.Count;
        // The list is rebuilt as the old points followed by the new ones, and index ends as the
        // total count.
        index = numOld + newLinePoints.Count;

        linePoints.Clear();
        for (int i = 0; i < index; i++) {
            if (i < numOld) {
                linePoints.Add(oldPoints[i]);
            } else {
                linePoints.Add(newLinePoints[i - numOld]);
            }
        }

        // The next pass compares against this velocity to cut a sampling run short.
        lastFrameVelocity = target.rigidbody.velocity;
        StartCoroutine("CallUpdateLine");
    }

    IEnumerator CallUpdateLine() {
        // The short wait still yields at least one frame, so there is about one pass per frame.
        yield return new WaitForSeconds(0.001f);
        UpdateLine();
    }
}
