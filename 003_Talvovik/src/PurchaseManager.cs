/*
 * Static front for in-app purchases. Init creates the Google platform and routes its finish events
 * to PurchaseFinished. Purchase forwards a request and logs a start event when it is accepted.
 * Results are relayed to purchaseEventHandler, and only OK ones are logged. selectedPlatform stays
 * null until Init runs, so Init must run before Purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseManager 
{
	public enum PurchaseResult
	{
		OK = 0,
		FAIL = -1
	}

	public delegate void PurchaseFinishedEventHandler(string productId, PurchaseResult result);

	public static event PurchaseFinishedEventHandler purchaseEventHandler;
	 
	private static IPurchasePlatform selectedPlatform;
	
	/// <summary>
	/// Guards Init so repeated calls neither create a second platform nor subscribe
	/// PurchaseFinished twice.
	/// </summary>
	private static bool isInit = false;
	
	private static List<string> productList = new List<string>();

	public static List<string> GetProductsList() 
	{
		return productList;
	}
	
	public static void AddProduct(string product) 
	{
		productList.Add(product);
	}
	/**
	 * Initialize selectedplatforms and set the finish event handler
	 */
	public static void Init()
	{
		if(isInit)
		{
			return;
		}
		selectedPlatform = new GooglePurchasePlatform();
		selectedPlatform.purchaseFinished += PurchaseFinished;
		isInit = true;

	}
	
	/**
	 * Ask for the purchase of an item on google billingplatform
	 */
	public static bool Purchase(string productId)
	{
		bool res = selectedPlatform.Purchase (productId);
		if (res)
		{
			AnalyticsManager.RegisterEvent("StartPurchase:" + productId);
		}
		return res;
	}

	/**
	 * Handle the purchase event finish
	 */
	public static void PurchaseFinished(string productId, PurchaseResult result)
	{
		// Subscribers hear both OK and FAIL results.
		if(purchaseEventHandler != null)
		{
			purchaseEventHandler(productId, result);
		}
		if(result == PurchaseResult.OK)
		{
			AnalyticsManager.RegisterEvent("Purchased:" + productId);
		}
	}
}
