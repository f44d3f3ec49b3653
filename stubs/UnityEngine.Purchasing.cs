// Stand-in for Unity IAP, the billing service: its store answers unpaid unless a test sets it to take the payment.
using System;

namespace UnityEngine.Purchasing;

public enum PurchaseFailureReason
{
    PaymentDeclined,
    UserCancelled,
}

public class ProductMetadata
{
    public string localizedDescription;
    public string localizedPriceString;
}

public class Product
{
    public string id;
    public ProductMetadata metadata = new ProductMetadata();
    public bool hasReceipt;
}

public class StoreController
{
    public static bool takesPayment;

    Product[] listing = { new Product { id = "weapon_pack_1", metadata = { localizedDescription = "Weapon Pack 1", localizedPriceString = "$1.99" } } };

    public Product WithID(string id) => Array.Find(listing, p => p.id == id);

    // Null when paid: the product gets its receipt.
    public PurchaseFailureReason? InitiatePurchase(Product product)
    {
        product.hasReceipt |= takesPayment;
        // Answers at once; Unity IAP reports the result through callbacks.
        return takesPayment ? null : PurchaseFailureReason.PaymentDeclined;
    }
}
