/*
 * Simulates a purchase platform: a purchase succeeds at once when the id is in PurchaseManager's
 * product list, raising purchaseFinished with OK and returning true. Unknown ids return false and
 * raise nothing.
 */
using System.Collections.Generic;
using BrareRix.Components;
using UnityEngine;

public class DebugPurchasePlatform : IPurchasePlatform
{
	public event PurchaseManager.PurchaseFinishedEventHandler purchaseFinished;

	/**
	 * Returns a successful purchase
	 */
	public bool Purchase(string productId)
	{
		productsList = PurchaseManager.GetProductsList();

		for(int i = 0; i < productsList.Count; i++)
		{
			if(productsList[i] == productId)
			{
				purchaseFinished(productId, PurchaseManager.PurchaseResult.OK);
				Debug.Log("DebugPurchasePlatform returns true");
				return true;
			}
		}
		Debug.Log("DebugPurchasePlatform returns false");
		return false;
	}

	/**
	 * List of the products
	 */
	private List<string> productsList;
}
