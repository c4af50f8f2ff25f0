// Stand-in for the Unibill billing plug-in (an app-store billing service, not rebuilt). It reads
// the items from Resources/unibillInventory.json; the virtual currency is real bookkeeping kept in
// PlayerPrefs; a real-money purchase never completes: it answers that it failed. Only a test's own
// call to GrantPurchaseForTest completes one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
public enum PurchaseType { Consumable, NonConsumable, Subscription }

public class PurchasableItem
{
	public string Id { get; internal set; }
	public string name { get; internal set; }
	public PurchaseType PurchaseType { get; internal set; }
	public string localizedPriceString { get; internal set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseCancelled, onPurchaseFailed;
	static PurchasableItem[] items = new PurchasableItem[0];

	public static bool Initialised { get; private set; }
	public static PurchasableItem[] AllPurchasableItems { get { return items; } }

	public static void Initialise()
	{
		var asset = Resources.Load("unibillInventory.json") as TextAsset;
		if (asset == null) { onBillerReady?.Invoke(UnibillState.CRITICAL_ERROR); return; }
		using (var doc = JsonDocument.Parse(asset.text))
			items = doc.RootElement.GetProperty("purchasableItems").EnumerateArray().Select(e => new PurchasableItem
			{
				Id = e.GetProperty("id").GetString(),
				name = e.GetProperty("name").GetString(),
				PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), e.GetProperty("purchaseType").GetString()),
				localizedPriceString = e.GetProperty("price").GetString(),
			}).ToArray();
		Initialised = true;
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id) { return items.FirstOrDefault(i => i.Id == id); }
	public static int GetPurchaseCount(string id) { return PlayerPrefs.GetInt("Unibill.purchases." + id); }
	public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

	/// <summary>The store can't be reached here: the purchase fails and nothing is granted.</summary>
	public static void initiatePurchase(string id)
	{
		Debug.Log("Unibill: billing is not available; purchase of " + id + " failed");
		onPurchaseFailed?.Invoke(GetPurchasableItemById(id) ?? new PurchasableItem { Id = id, name = id });
	}

	/// <summary>Stand-in only, for a test's own call: completes a purchase as the store would.</summary>
	public static void GrantPurchaseForTest(string id)
	{
		var item = GetPurchasableItemById(id);
		PlayerPrefs.SetInt("Unibill.purchases." + id, GetPurchaseCount(id) + 1);
		onPurchaseComplete?.Invoke(item);
	}

	static string Key(string currency) { return "Unibill.currency." + currency; }
	public static decimal GetCurrencyBalance(string currency) { return PlayerPrefs.GetInt(Key(currency)); }
	public static void CreditBalance(string currency, decimal amount) { PlayerPrefs.SetInt(Key(currency), (int)(GetCurrencyBalance(currency) + amount)); }
	public static bool DebitBalance(string currency, decimal amount)
	{
		if (GetCurrencyBalance(currency) < amount) return false;
		PlayerPrefs.SetInt(Key(currency), (int)(GetCurrencyBalance(currency) - amount));
		return true;
	}
}
