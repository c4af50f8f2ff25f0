// Replacement for NGUI's inventory example as this game changed it (items with a cost, sub-slots
// and a base model type; public GetDatabase; EquipItem returning the equipped id): only the members
// the game calls, written from its callers. Databases hold the items the scene setup fills in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class InvStat
{
	public enum Identifier { Lives, Strength, Speed }
	public enum Modifier { Added, Percent }
	public Identifier id;
	public Modifier modifier;
	public int amount;
}

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Head_Default, Head_Ears, Head_Eyes, Head_Mouth, Head_Top, Body, Rocket }
	[Flags] public enum SubSlot { None = 0, Head_Ears = 1, Head_Eyes = 2, Head_Mouth = 4, Head_Top = 8 }
	public enum BaseModelType { None, Blank_Base, Head_Base }

	public int id16;
	public string name = "";
	public string description = "";
	public Slot slot;
	public SubSlot subSlots;
	public BaseModelType baseType;
	public int cost;
	public List<InvStat> stats = new List<InvStat>();
	public GameObject attachment;
}

public class InvGameItem
{
	readonly int mBaseItemID;
	InvBaseItem mBaseItem;
	public InvGameItem(int id) { mBaseItemID = id; }
	public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }
	public int baseItemID { get { return mBaseItemID; } }
	public InvBaseItem baseItem { get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); } }
	public string name { get { return baseItem != null ? baseItem.name : null; } }
}

public class InvDatabase : MonoBehaviour
{
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	static InvDatabase[] list { get { return FindObjectsOfType(typeof(InvDatabase)).Cast<InvDatabase>().ToArray(); } }

	public static InvDatabase GetDatabase(int dbID) { return list.FirstOrDefault(db => db.databaseID == dbID); }

	/// <summary>The item's 32-bit id: its database in the high half, its own id in the low half.</summary>
	public static int FindItemID(InvBaseItem item)
	{
		foreach (var db in list)
			if (db.items.Contains(item)) return (db.databaseID << 16) | item.id16;
		return -1;
	}

	public static InvBaseItem FindByID(int id32)
	{
		var db = GetDatabase(id32 >> 16);
		return db != null ? db.items.FirstOrDefault(i => i.id16 == (id32 & 0xFFFF)) : null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[Enum.GetNames(typeof(InvBaseItem.Slot)).Length - 1];
	public InvGameItem[] equippedItems { get { return mItems; } }

	/// <summary>Puts the item in its slot; returns the item it replaced.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		int i = (int)item.baseItem.slot - 1;
		var prev = mItems[i];
		mItems[i] = item;
		return prev;
	}

	/// <summary>Equips the item at that index of that database; returns its id.</summary>
	public int EquipItem(int databaseID, int itemIndex)
	{
		var bi = InvDatabase.GetDatabase(databaseID).items[itemIndex];
		int id32 = InvDatabase.FindItemID(bi);
		Equip(new InvGameItem(id32, bi));
		return id32;
	}

}
