using UnityEngine;

/// <summary>
/// On an item's model: whether the store lists it.
/// </summary>
public class RobotItem : MonoBehaviour {
	public bool ShowInList = true;
}
