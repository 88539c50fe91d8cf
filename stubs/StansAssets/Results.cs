// Stand-in for Ultimate Mobile's result classes (UM_BaseResult, UM_ImagePickResult, UM_PurchaseResult, UM_BillingConnectionResult, UM_InAppProduct).
using UnityEngine;

public class UM_BaseResult
{
    public bool IsSucceeded { get; private set; }

    public UM_BaseResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }
}

public class UM_ImagePickResult : UM_BaseResult
{
    public Texture2D image { get; private set; }

    public UM_ImagePickResult(Texture2D image) : base(image != null)
    {
        this.image = image;
    }
}

public class UM_InAppProduct
{
    public string id { get; private set; }

    public UM_InAppProduct(string id)
    {
        this.id = id;
    }
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
    public string TransactionId = string.Empty;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}
