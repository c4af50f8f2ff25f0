/*
 * Shows the store price of one Unibiller item on a label, switching it to "purchased" for a
 * non-consumable already bought, and passes buy requests to Managers.MM unless that non-consumable
 * is already owned.
 */
using UnityEngine;

public class BuyMoneyButton : MonoBehaviour {
	
	public string itemID;
	public UILabel costLabel;
	public UILabel headerLabel;
	
	void Start () 
	{
		
	}
	
	
	/// <summary>
	/// Refreshes on every enable, so the label reflects purchases made while the button was hidden.
	/// </summary>
	public void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		costLabel.text = Unibiller.GetPurchasableItemById(itemID).localizedPriceString;
		
		if(Unibiller.GetPurchasableItemById(itemID).PurchaseType == PurchaseType.NonConsumable)
		{
			if(Unibiller.GetPurchaseCount(itemID) > 0)
			{
				costLabel.text = "purchased";
			}
		}
	}
	
	void TryToBuy()
	{
		if(Unibiller.GetPurchasableItemById(itemID).PurchaseType == PurchaseType.NonConsumable)
		{
			if(Unibiller.GetPurchaseCount(itemID) == 0)
			{
				Managers.MM.TryToPurchaseIAP(itemID);
			}
		}
		else
		{
			Managers.MM.TryToPurchaseIAP(itemID);
		}
	}
}
