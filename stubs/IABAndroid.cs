// Stand-in for the billing plugin (IABAndroid and IABAndroidManager). No store is reached:
// billing is reported supported, restoring finds nothing, and every purchase answers unpaid with
// a cancelled purchase. Only a test's own call to AnswerPaidForTest makes it answer paid.
using System;

public class IABAndroidManager
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string, string> purchaseSucceededEvent;
    public static event Action<string, string> purchaseCancelledEvent;
    public static event Action<string, string> purchaseFailedEvent;
    public static event Action transactionsRestoredEvent;
    public static event Action<string> transactionRestoreFailedEvent;

    internal static void BillingSupported(bool supported) { if (billingSupportedEvent != null) billingSupportedEvent(supported); }
    internal static void TransactionsRestored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
    internal static void PurchaseSucceeded(string productId) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId, string.Empty); }
    internal static void PurchaseCancelled(string productId) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId, string.Empty); }
}

public class IABAndroid
{
    private static bool answerPaid;

    /// <summary>For tests only: makes the next purchases answer paid (true) or unpaid (false).</summary>
    public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

    public static void enableLogging(bool shouldEnable) { }

    public static void init(string publicKey) { IABAndroidManager.BillingSupported(true); }

    public static void restoreTransactions() { IABAndroidManager.TransactionsRestored(); }

    public static void purchaseProduct(string productId)
    {
        if (answerPaid) IABAndroidManager.PurchaseSucceeded(productId);
        else IABAndroidManager.PurchaseCancelled(productId);
    }
}
