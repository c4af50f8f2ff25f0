/*
 * Its Awake has an empty body, so it runs no code of its own.
 */
using UnityEngine;

public class RemoveViewportPosition : MonoBehaviour {

	void Awake () {
	}
}
