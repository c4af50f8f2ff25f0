using UnityEngine;

/// <summary>
/// The turret's power bar.
/// </summary>
public class TestProgress : MonoBehaviour {
}
