using UnityEngine;

public class StarBonus : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Bobs 0.1 up and down each second and turns one full rotation every 4 s, looping forever.
        iTween.MoveBy(gameObject, iTween.Hash("y", .1f, "time", 1f,
            "looptype", "pingPong", "easetype", "easeInOutQuad"));

        iTween.RotateBy(gameObject, iTween.Hash("y", 1f, "time", 4f,
            "looptype", "loop", "easetype", "linear"));
	}

    void OnTriggerEnter(Collider col)
    {
        if (!col)
            return;

        // Only a gravity wheel or cube collects the star. The same 15 is sent to the sub-state,
        // which adds it to the round total, and shown as flying text, so both must change together.
        if (col.gameObject.tag == "GravityWheel" || col.gameObject.tag == "GravityCube")
        {
            Vector3 pos = transform.position;
            pos.z -= 4;
            Managers.Game.SubState.BroadcastMessage("UpdateMoney", 15, SendMessageOptions.DontRequireReceiver);

            Managers.GUIM.ShowFlyingText("+ 15<");

            Transform trail = (Transform)Instantiate(Managers.PFM.goldTrail,
                col.transform.position, col.transform.rotation);
            // The trail is parented to the collector so it follows it after the star is destroyed.
            trail.parent = col.transform;

            Destroy(gameObject);
        }
    }

}
