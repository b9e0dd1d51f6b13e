// Stand-in for the Unibill billing service: it initialises, answers every purchase unpaid unless a test's own call marked that id paid, and restores only such ids.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

public class PurchasableItem
{
	public string Id { get; private set; }

	public PurchasableItem (string id)
	{
		Id = id;
	}
}

public static class Unibiller
{
	static HashSet<string> paidForTest = new HashSet<string> ();

	public static bool Initialised { get; private set; }

	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;

	/// <summary>For tests only: every purchase or restore of this id is paid until Reset.</summary>
	public static void MarkPaidForTest (string id)
	{
		paidForTest.Add (id);
	}

	/// <summary>For tests only: forgets the handlers, the paid marks and the initialisation.</summary>
	public static void Reset ()
	{
		paidForTest.Clear ();
		Initialised = false;
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseComplete = onPurchaseCancelled = onPurchaseFailed = onPurchaseRefunded = null;
	}

	public static void Initialise ()
	{
		Initialised = true;
		Debug.Log ("Unibill: initialised");
		if (onBillerReady != null)
			onBillerReady (UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById (string id)
	{
		return new PurchasableItem (id);
	}

	public static void initiatePurchase (PurchasableItem item, string developerPayload)
	{
		Debug.Log ("Unibill: purchase " + item.Id + (paidForTest.Contains (item.Id) ? " paid" : " unpaid"));
		Action<PurchasableItem> answer = paidForTest.Contains (item.Id) ? onPurchaseComplete : onPurchaseFailed;
		if (answer != null)
			answer (item);
	}

	public static void restoreTransactions ()
	{
		Debug.Log ("Unibill: restore");
		foreach (string id in new List<string> (paidForTest))
			if (onPurchaseComplete != null)
				onPurchaseComplete (new PurchasableItem (id));
		if (onTransactionsRestored != null)
			onTransactionsRestored (true);
	}
}
