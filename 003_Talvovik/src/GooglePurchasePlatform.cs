using UnityEngine;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

public class GooglePurchasePlatform : IPurchasePlatform
{
	/// <summary>
	/// Static, so it is shared by every instance: once set to 1, later billing-supported callbacks
	/// never start another restore in this process.
	/// </summary>
	private static int RestorePurchase = 0;

	public event PurchaseManager.PurchaseFinishedEventHandler purchaseFinished;

	private bool initGoogleStore;

	/// <summary>
	/// Set while a purchase awaits its result, so only one purchase runs at a time.
	/// </summary>
	private bool purchasePending;
	
	/**
	 * Sets the event handlers and initializes the ifnormation about products, and their prices.
	 */
	public GooglePurchasePlatform()
	{			
		//Parametros iniciales
		initGoogleStore = false;
		purchasePending = false;
		// turn on logging
		IABAndroid.enableLogging( true );
		
		// listen for transaction complete events
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionsRestoredEventFailed;
		
		// listen for billingSupported event so we know when we can make purchases
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		
		//Iniciamos la base de datos
		IABAndroid.init( "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY" );
		
		// listen for purchases
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
	}
	
	/**
	 * Ask for the purchase of an item from google billing
	 */
	public bool Purchase(string productId)
	{
		// Refused until billing is reported supported, and while another purchase is pending;
		// false means no request was sent.
		if(initGoogleStore && !purchasePending)
		{
			purchasePending = true;
			IABAndroid.purchaseProduct( productId );
			return true;
		}
		return false;
	}
	
	//Obtenemos la confirmacion del billingsupported y restauramos las transacciones del dispositivo
	private void billingSupportedEvent( bool isSupported )
	{
		// Unsubscribes first so the handler runs at most once per instance.
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		initGoogleStore = isSupported;
		if(initGoogleStore && RestorePurchase == 0)
		{
			RestorePurchase = 1;
			// If not purchased during first installation, Restore all purchases
			if(EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value != 1)
			{
				IABAndroid.restoreTransactions();
			}
		}
	}
	
	// /!\ NOTE: Event Handlers:
	private void purchaseSucceededEvent( string productId, string developerPayload )
	{
		// Cleared before raising the event so a handler can start the next purchase straight away.
		purchasePending = false;
		purchaseFinished(productId, PurchaseManager.PurchaseResult.OK);
	}
	
	private void purchaseFailed( string productId, string developerPayload )
	{
		purchasePending = false;
		purchaseFinished(productId, PurchaseManager.PurchaseResult.FAIL);
	}
	
	/// <summary>
	/// A cancellation is reported as FAIL, the same as a failure.
	/// </summary>
	private void purchaseCancelledEvent( string productId, string developerPayload )
	{
		purchasePending = false;
		purchaseFinished(productId, PurchaseManager.PurchaseResult.FAIL);
	}
	
	private void transactionsRestoredEvent()
	{
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
	}
	
	private void transactionsRestoredEventFailed( string error )
	{
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestoredEvent;
	}
}
