using UnityEngine;

/// <summary>
/// One cell of the store list. Clicking it selects and shows the item; the select button then buys
/// it, or equips it once it is owned.
/// </summary>
public class InvStoreItem : MonoBehaviour {
	
	public int id32;
	public int databaseID;
	public int itemCost;
	public GameObject visualObject;
	
	InvBaseItem BaseItem {
		get { return InvDatabase.FindByID(id32); }
	}
	
	void Start() {
		UpdateInvStoreItem();
	}
	
	public bool IsPurchased() {
		return Managers.Persistence.IsItemPurchased(id32);
	}
	
	public bool DoesUseSlot(InvBaseItem.Slot slot) {
		return BaseItem.slot == slot;
	}
	
	public bool DoesUseSubSlot(InvBaseItem.SubSlot subSlot) {
		return (BaseItem.subSlots & subSlot) == subSlot;
	}
	
	public bool DoesUseBaseModelType(InvBaseItem.BaseModelType type) {
		return BaseItem.baseType == type;
	}
	
	void UpdateInvStoreItem() {
		itemCost = BaseItem.cost;
	}
	
	void OnClick() {
		if (!Globals.allowButtonInput)
			return;
		Select();
	}
	
	void Select() {
		RobotStoreGUIState store = Managers.GUIM.State as RobotStoreGUIState;
		if (!store)
			return;
		store.SendMessage("SetCenterObject", gameObject);
		store.ShowStoreItemInfo(new InvGameItem(id32));
	}
	
	/// <summary>
	/// Shown first when the list is refreshed: the equipped item.
	/// </summary>
	void SetDefaultItem() {
		if (Managers.Persistence.IsRobotItemEquiped(id32))
			Select();
	}
	
	/// <summary>
	/// Receivers of the store's unselect messages: a cell keeps no selection of its own.
	/// </summary>
	void UnSelectItem(int id) {
	}
	
	void UnSelectSelf() {
	}
	
	void ItemSelectedFromGUIState(int id) {
		if (id != id32)
			return;
		if (IsPurchased())
			GetComponent<EquipSelectedItem>().Equip();
		else
			Managers.MM.TryToPurchaseItem(new InvGameItem(id32));
	}
}
