// Stand-in for Unibill (in-app purchases): Unibiller, UnibillState, PurchasableItem, PurchaseEvent.
// There is no store and no payment service here: Initialise reads the product ids from the game's text asset
// "unibill_products" (one id a line) and reports ready; initiatePurchase always answers unpaid (purchase failed).
// Only a test's own call, Unibiller.CompletePurchaseForTest(id), raises a completed purchase.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR,
}

public class PurchasableItem
{
	internal PurchasableItem(string id)
	{
		Id = id;
	}

	public string Id { get; private set; }
}

public class PurchaseEvent
{
	internal PurchaseEvent(string receipt)
	{
		Receipt = receipt;
	}

	public string Receipt { get; private set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static PurchasableItem[] items;
	static int lastOrder;

	public static PurchasableItem[] AllConsumablePurchasableItems
	{
		get { return items ?? new PurchasableItem[0]; }
	}

	public static void Initialise()
	{
		TextAsset products = Resources.Load("unibill_products", typeof(TextAsset)) as TextAsset;
		if (products == null)
		{
			Debug.LogError("Unibill: product list unibill_products not found");
			items = null;
			Raise(onBillerReady, UnibillState.CRITICAL_ERROR);
			return;
		}
		List<PurchasableItem> list = new List<PurchasableItem>();
		foreach (string line in products.text.Split('\n'))
		{
			string id = line.Trim();
			if (id != "")
				list.Add(new PurchasableItem(id));
		}
		items = list.ToArray();
		Debug.Log("Unibill: ready, " + items.Length + " products");
		Raise(onBillerReady, UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId)
	{
		PurchasableItem item = Find(purchasableId);
		if (item == null)
		{
			Debug.LogError("Unibill: unknown product " + purchasableId);
			return;
		}
		Debug.Log("Unibill: purchase of " + purchasableId + " not paid (no payment service)");
		Raise(onPurchaseFailed, item);
	}

	// Test hook: the only way to complete a purchase. Raises onPurchaseCompleteEvent for a known product with a
	// receipt {"json":"{\"orderId\":...,\"productId\":...}","signature":"..."}.
	public static void CompletePurchaseForTest(string purchasableId)
	{
		PurchasableItem item = Find(purchasableId);
		if (item == null)
			throw new ArgumentException("Unibill: unknown product (Initialise first) " + purchasableId);
		lastOrder++;
		Dictionary<string, object> purchase = new Dictionary<string, object>();
		purchase["orderId"] = "TEST." + lastOrder.ToString("0000");
		purchase["productId"] = item.Id;
		Dictionary<string, object> receipt = new Dictionary<string, object>();
		receipt["json"] = JsonSerializer.Serialize(purchase);
		receipt["signature"] = "test-signature-" + lastOrder;
		Debug.Log("Unibill: test completes purchase of " + item.Id);
		Raise(onPurchaseCompleteEvent, new PurchaseEvent(JsonSerializer.Serialize(receipt)));
	}

	// Listeners whose component was destroyed (an earlier scene or a reset host) are not called.
	static void Raise<T>(Action<T> handlers, T arg)
	{
		if (handlers == null) return;
		foreach (Action<T> handler in handlers.GetInvocationList())
		{
			UnityEngine.Object owner = handler.Target as UnityEngine.Object;
			if (handler.Target is UnityEngine.Object && owner == null) continue;
			handler(arg);
		}
	}

	static PurchasableItem Find(string id)
	{
		if (items == null) return null;
		foreach (PurchasableItem item in items)
			if (item.Id == id) return item;
		return null;
	}
}
