// Stand-in for UM_InAppPurchaseManager and its client: billing that connects and answers every purchase unpaid.
using System;
using System.Collections.Generic;

public static class UM_InAppPurchaseManager
{
    private static UM_InAppClient client;

    public static UM_InAppClient Client
    {
        get
        {
            if (client == null)
            {
                client = new UM_InAppClient();
            }
            return client;
        }
    }
}

public class UM_InAppClient
{
    private int lastTransaction;
    private readonly HashSet<string> owned = new HashSet<string>();

    public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };
    public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public event Action<UM_BaseResult> OnRestoreFinished = delegate { };

    public void Connect()
    {
        Console.WriteLine("billing: connect");
        // Connection succeeds at once, inside the Connect call, rather than later when the store
        // service answers.
        OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
    }

    public void Purchase(string productId)
    {
        Console.WriteLine("billing: purchase " + productId);
        OnPurchaseFinished(new UM_PurchaseResult { isSuccess = false, product = new UM_InAppProduct(productId) });
    }

    // For a test's own call only: the one way a purchase finishes paid.
    public void TestPurchase(string productId)
    {
        lastTransaction++;
        string transaction = "test-transaction-" + lastTransaction;
        Console.WriteLine("billing: paid " + productId + " " + transaction);
        owned.Add(productId);
        OnPurchaseFinished(new UM_PurchaseResult
        {
            isSuccess = true,
            product = new UM_InAppProduct(productId),
            TransactionId = transaction
        });
    }

    public bool IsProductPurchased(string productId)
    {
        return owned.Contains(productId);
    }

    public void Consume(UM_InAppProduct product)
    {
        Console.WriteLine("billing: consume " + product.id);
        owned.Remove(product.id);
    }

    public void RestorePurchases()
    {
        Console.WriteLine("billing: restore");
        // Restore always reports failure and replays nothing, unlike the store, which hands back
        // purchases the account owns.
        OnRestoreFinished(new UM_BaseResult(false));
    }
}
