/*
 * Looks up store products by id and buys weapon pack 1, telling the pack dialog the outcome: done
 * when the store returns no failure reason, cancelled for UserCancelled, and failed for any other
 * reason.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour
{
    public const string weaponPack_1 = "weapon_pack_1";

    StoreController store = new StoreController();

    public Product QueryProduct(string id)
    {
        return store.WithID(id);
    }

    public void BuyWeaponPack_1(MenuPackContent pack, MenuWeaponSelection wepSel)
    {
        PurchaseFailureReason? failure = store.InitiatePurchase(QueryProduct(weaponPack_1));

        if (failure == null)
            pack.OnPurchaseDone();
        else if (failure == PurchaseFailureReason.UserCancelled)
            pack.OnPurchaseCancelled();
        else
            pack.OnPurchaseFailed();
    }
}
