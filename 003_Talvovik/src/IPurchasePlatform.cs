using BrareRix.Components;

/// <summary>
/// Implementations report each outcome through purchaseFinished, which may come after Purchase has
/// returned.
/// </summary>
public interface IPurchasePlatform 
{
	//Event that call the BrareRix stat handler of google billing.
	event PurchaseManager.PurchaseFinishedEventHandler purchaseFinished;
	//Call the purchase of an item which has to be handled on the google billing class 
	bool Purchase (string productId);
}
