using UnityEngine;

/// <summary>
/// Puts a store item on the robot, saves what the robot wears and counts it for the achievement.
/// </summary>
public class EquipSelectedItem : MonoBehaviour {
	
	public int itemID;
	public int itemDatabaseID;
	
	public void Equip() {
		InvGameItem item = new InvGameItem(itemID);
		Managers.Global.equipment.Equip(item);
		Managers.Persistence.SaveEquipedRobotItems();
		Managers.ATracker.SetItemEquip();
		
		Managers.Robot.robotAnimation.SetEquipItemAnimation(item.baseItem.slot);
		RobotStoreGUIState store = Managers.GUIM.State as RobotStoreGUIState;
		if (store)
			store.ShowStoreItemInfo(item);
	}
}
