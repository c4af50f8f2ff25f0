/*
 * Builds a store grid of item cells from the configured item databases, then filters which cells
 * are visible and lays the visible ones out in a single row or column. CreateGrid destroys the old
 * cells, creates one cell per listed database item with its model, collider and EquipSelectedItem,
 * and caches the new InvStoreItem children in items. Each Show/Hide filter rebuilds activeItems
 * from that cache, activating matches and deactivating the rest, and then calls
 * RepositionActiveItems. That method orders the visible cells by cost, places them, records the
 * first one in mFirstObject, and notifies the parent. Reposition is a separate layout that wraps
 * rows by maxPerLine.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/GridStore")]
[ExecuteInEditMode]
public class UIGridStore : MonoBehaviour
{
	/// <summary>
	/// Horizontal places cells along negative x in CreateGrid and RepositionActiveItems, but along
	/// positive x in Reposition.
	/// </summary>
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}
	
	/// <summary>
	/// ShowHeadItems and ShowBodyItems compare each cell's databaseID with these; dbID_Rocket keeps
	/// its default of 0.
	/// </summary>
	int dbID_Head = 1;
	int dbID_Body = 2;
	int dbID_Rocket;
	
	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>
	/// Only Reposition reads this; 0 or less means a line never wraps.
	/// </summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Update clears this flag and runs CreateGrid once; because of ExecuteInEditMode, this also
	/// happens in the editor.
	/// </summary>
	public bool repositionNow = false;
	public bool sorted = false;
	public bool hideInactive = true;
	int currentSlot = 0;
	public LayerMask mask;
	public GameObject ObjectHolder;
	public GameObject bumperRight;
	public Material headMat;
	/// <summary>
	/// Keys run 0..n-1 in match order, and every filter clears and refills it.
	/// </summary>
	Dictionary<int, InvStoreItem> activeItems = new Dictionary<int, InvStoreItem>();
	int ItemDatabaseID = 0;
	/// <summary>
	/// Static, so it is shared by every grid: it holds the cheapest visible cell from the most
	/// recent RepositionActiveItems.
	/// </summary>
	public static GameObject mFirstObject;
	[SerializeField]
	public InvDatabaseProperties[] itemDatabaseProps;
	public GameObject defaultItem;
	InvStoreItem[] items;

	[System.Serializable]
	public class InvDatabaseProperties {
		public int id;
		public float baseScale;
		public Vector3 offset;
	}
	
	// Use this for initialization
	void Start ()
	{	
		items = transform.GetComponentsInChildren<InvStoreItem> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (repositionNow) {
			repositionNow = false;
			CreateGrid ();
		}
	}
	
	/// <summary>
	/// Outside play mode this does nothing; the tab is shown only when databaseID matches the first
	/// database entry.
	/// </summary>
	void ActivateStoreTab (int databaseID)
	{
		if (!Application.isPlaying) {
			return;
		}
		print ("ACTIVATE STORE TAB" + databaseID);
		if (databaseID == itemDatabaseProps[0].id) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
			gameObject.active = false;
		}
		// Without includeInactive, this collects only active cells, so a just-deactivated tab
		// caches none.
		items = transform.GetComponentsInChildren<InvStoreItem> ();
	}
	
	/// <summary>
	/// Cell positions use only shown items: for a horizontal grid with cellWidth 200, the third
	/// shown item has cellIndex 2 and sits at x = -400.
	/// </summary>
	public void CreateGrid ()
	{
		int cellIndex = 0;
		
		UIDragObject[] mObjects =GetComponentsInChildren<UIDragObject> ();
		for (int j = 0; j < mObjects.Length; j++) {
			// Every child with a UIDragObject is destroyed immediately, so the lookup at the end
			// finds only new cells.
			DestroyImmediate (mObjects [j].gameObject);	
		}
		for(int j = 0; j < itemDatabaseProps.Length; j++) {
			print ("DB" + itemDatabaseProps[j]);
			ItemDatabaseID =itemDatabaseProps[j].id;
			List<InvBaseItem> items = InvDatabase.GetDatabase (ItemDatabaseID).items;
			foreach (InvBaseItem itemLoop in items) {
				RobotItem rItem = itemLoop.attachment.GetComponent<RobotItem> ();
				if (rItem) {
					// Hidden-from-list items take no cell and don't advance cellIndex, so the cells stay
					// contiguous.
					if (rItem.ShowInList == false) {
						continue;
					}
				}
				Vector3 cellPos = Vector3.zero;
				if (arrangement == Arrangement.Horizontal) {
					cellPos.x = -cellWidth * cellIndex;
				} else if (arrangement == Arrangement.Vertical) {
					cellPos.y = -cellHeight * cellIndex;
				}
				cellPos.z = 0f;
				GameObject cell = Instantiate (ObjectHolder) as GameObject;
				cell.transform.parent = transform;
				cell.transform.localScale = Vector3.one;
				cell.transform.localPosition = cellPos;
				InvStoreItem storeItemComponent = cell.GetComponent<InvStoreItem> ();
				// The same id and database id go to EquipSelectedItem below, so the cell and its
				// equip action refer to one item.
				storeItemComponent.id32 = InvDatabase.FindItemID (itemLoop);
				storeItemComponent.databaseID = ItemDatabaseID;
				
				GameObject model = Instantiate (itemLoop.attachment) as GameObject;

				cell.name = cellIndex + "_" + itemLoop.name;
				model.transform.parent = storeItemComponent.visualObject.transform;
				float baseScale =itemDatabaseProps[j].baseScale;
				model.transform.localScale = new Vector3 (baseScale, baseScale, baseScale);
				model.transform.localPosition = itemDatabaseProps[j].offset;
				BoxCollider boxcollider = cell.GetComponent<BoxCollider> ();
				// The clickable area covers the whole cell, with zero depth.
				boxcollider.size = new Vector3 (cellWidth, cellHeight, 0f);
				EquipSelectedItem equipItem = cell.AddComponent<EquipSelectedItem> ();
				equipItem.itemID = storeItemComponent.id32;
				
				equipItem.itemDatabaseID = ItemDatabaseID;
				cell.SetActive (true);
				
				//MODEL BASE for HEAD
				if (defaultItem && itemLoop.baseType == InvBaseItem.BaseModelType.Head_Base) {
					GameObject headbase = Instantiate (defaultItem) as GameObject;
					headbase.GetComponentInChildren<Renderer>().material = headMat;
					headbase.transform.parent = storeItemComponent.visualObject.transform;
					headbase.transform.localScale = new Vector3 (baseScale, baseScale, baseScale);
					headbase.transform.localPosition = itemDatabaseProps[j].offset;
				}
				
				// This increments only after a cell is built, which matches the skip above.
				cellIndex++;
				ParticleEmitter particles = cell.GetComponentInChildren<ParticleEmitter> ();
				if (particles) {
					// Local-space particles move with the cell when it is repositioned.
					particles.useWorldSpace = false;	
				}
			}		
		}
		// The filters read the new cells, not the destroyed ones.
		items = transform.GetComponentsInChildren<InvStoreItem> ();
	}
	
	/// <summary>
	/// Uses the cached items array, so it covers the cells cached by the last refresh, including
	/// ones a previous filter has since hidden.
	/// </summary>
	public void ShowOwnedItems ()
	{
		activeItems.Clear ();
		int index = 0;
		foreach (InvStoreItem obj in items) {
			if (obj.IsPurchased ()) {
				activeItems.Add (index, obj);
				index++;
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
			}

		}
		print (index);
		RepositionActiveItems ();
	}
	
	public void HideOwnedItems ()
	{
		activeItems.Clear ();
		int index = 0;
		// Inactive cells too, since an earlier filter may have hidden them.
		items = transform.GetComponentsInChildren<InvStoreItem> (true);
		print ("ITEMS LENGTH" + items.Length);
		foreach (InvStoreItem obj in items) {
			if (!obj.IsPurchased ()) {
				activeItems.Add (index, obj);
				index++;
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
				
			}
		}
		RepositionActiveItems ();
	}
	
	public void ShowAllItems ()
	{
		activeItems.Clear ();
		int index = 0;
		print ("ITEMS LENGTH" + items.Length);
		foreach (InvStoreItem obj in items) {
			activeItems.Add (index, obj);
			index++;
			obj.gameObject.SetActive (true);
		}
		RepositionActiveItems ();
	}
	
	public void ShowHeadItems ()
	{
		activeItems.Clear ();
		int index = 0;
		print ("ITEMS LENGTH" + items.Length);
		foreach (InvStoreItem obj in items) {
			if (obj.databaseID == dbID_Head) {
				activeItems.Add (index, obj);
				index++;
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
				
			}
		}
		RepositionActiveItems ();
	}
	
	public void ShowBodyItems ()
	{
		activeItems.Clear ();
		int index = 0;
		print ("ITEMS LENGTH" + items.Length);
		foreach (InvStoreItem obj in items) {
			// Body and rocket databases are listed together.
			if (obj.databaseID == dbID_Rocket || obj.databaseID == dbID_Body) {
				activeItems.Add (index, obj);
				index++;
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
				
			}
		}
		RepositionActiveItems ();
	}
	public void ShowSubSlotItems (InvBaseItem.SubSlot subSlot)
	{
		activeItems.Clear ();
		int index = 0;
		print ("ITEMS LENGTH" + items.Length);
		foreach (InvStoreItem obj in items) {
			if (obj.DoesUseSubSlot (subSlot)) {
				activeItems.Add (index, obj);
				index++;
				obj.gameObject.SetActive (true);
			} else {
				obj.gameObject.SetActive (false);
				
			}
		}
		RepositionActiveItems ();
	}
	public void ShowSlotItems (InvBaseItem.Slot slot)
	{
		activeItems.Clear ();
		int index = 0;
		foreach (InvStoreItem obj in items) {
			// Blank_Base items also appear under Head_Top even when they don't use that slot, but
			// any item whose base model type is None stays hidden even when it matches.
			bool blankException = false;
			if (obj.DoesUseBaseModelType (InvBaseItem.BaseModelType.Blank_Base) && slot == InvBaseItem.Slot.Head_Top)
				blankException = true;
			if (blankException || obj.DoesUseSlot (slot)) {
				if (obj.DoesUseBaseModelType (InvBaseItem.BaseModelType.None) == false) {
					activeItems.Add (index, obj);
					index++;
					obj.gameObject.SetActive (true);
					continue;
				}
			}
			obj.gameObject.SetActive (false);
		}
		RepositionActiveItems ();
	}
	
	/// <summary>
	/// Orders by itemCost, lowest first.
	/// </summary>
	public int CompareCost(InvStoreItem a, InvStoreItem b){
		return a.itemCost.CompareTo(b.itemCost);
	}
	
	/// <summary>
	/// With costs 50, 10 and 30 in a horizontal grid with cellWidth 200, the cells land at x = 0,
	/// -200 and -400 in cost order 10, 30, 50. Array.Sort is not stable, so cells with equal costs
	/// may swap.
	/// </summary>
	void RepositionActiveItems ()
	{
		InvStoreItem[] myArray = new InvStoreItem[activeItems.Values.Count];
		activeItems.Values.CopyTo(myArray,0);
		Array.Sort(myArray, new Comparison<InvStoreItem> (CompareCost));
		int index = 0;
		// pos is reused, so only one axis changes and the other stays 0.
		Vector3 pos = Vector3.zero;
		
		foreach (InvStoreItem obj in myArray) {
			if (arrangement == Arrangement.Vertical) {
				pos.y = -cellHeight * index;
			} else {
				pos.x = cellWidth * -index;
			}
			index++;
			obj.transform.localPosition = pos;
			if (index == 1) {
				UIGridStore.mFirstObject = obj.gameObject;
			}
		}
		// With SendMessage's default options, the parent must have a ResetPosition receiver.
		transform.parent.SendMessage ("ResetPosition");
	}
	
	void DeactivateStoreTab (int id)
	{
		// The tab belongs to the first configured database, as in ActivateStoreTab.
		if (itemDatabaseProps[0].id == id) {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Stored here and read back through GetCurrentSlot; nothing else in this class uses it.
	/// </summary>
	void SetCurrentSlot (int slot)
	{
		currentSlot = slot;
	}
	
	public int GetCurrentSlot ()
	{
		return currentSlot;
	}

	/// <summary>
	/// This is a string comparison, so a cell named "10_…" sorts before one named "2_…".
	/// </summary>
	public static int SortByName (Transform a, Transform b)
	{
		return String.Compare (a.name, b.name);
	}

	/// <summary>
	/// With maxPerLine 3 in a horizontal grid, the fourth counted child wraps to x = 0, y = 1,
	/// which is (0, -cellHeight); Vertical swaps the two axes.
	/// </summary>
	public void Reposition ()
	{
		int x = 0;
		int y = 0;
		if (sorted) {
			List<Transform> list = new List<Transform> ();
			for (int i = 0; i < transform.childCount; i++) {
				list.Add (transform.GetChild (i));
			}
			list.Sort (new Comparison<Transform> (UIGridStore.SortByName));
			foreach (Transform child in list) {
				if (child.gameObject.active || !hideInactive) {
					child.localPosition = (arrangement == Arrangement.Horizontal) ? new Vector3 (cellWidth * x, -cellHeight * y, 0f) : new Vector3 (cellWidth * y, -cellHeight * x, 0f);
					if (++x >= maxPerLine && maxPerLine > 0) {
						x = 0;
						y++;
					}
				}
			}
		} else {
			for (int j = 0; j < transform.childCount; j++) {
				Transform child = transform.GetChild (j);
				UIDragObjectSnap component = child.GetComponent<UIDragObjectSnap> ();
				if (component) {
					// The snap slot uses the raw child index j and the last index, counting
					// inactive children, whereas the position below counts only laid-out children.
					component.SetSlotX (j, cellWidth * j, cellWidth, transform.childCount - 1);
				}
				if (child.gameObject.active || !hideInactive) {
					child.localPosition = (arrangement == Arrangement.Horizontal) ? new Vector3 (cellWidth * x, -cellHeight * y, 0f) : new Vector3 (cellWidth * y, -cellHeight * x, 0f);
					if (++x >= maxPerLine && maxPerLine > 0) {
						x = 0;
						y++;
					}
				}
			}
		}
	}
}
