using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the coin pack through Unity IAP. init is set once the store is ready; swipe is off while
/// the store's dialog is open and comes back when the purchase ends, paid or not.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public static string coinpack = "coins2500";
    public bool init;
    public SwipeScreen swipy;
    IStoreController controller;

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(coinpack, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        init = true;
    }

    public void BuyConsumable()
    {
        if (init)
        {
            controller.InitiatePurchase(coinpack);
        }
    }

    public void DisableSwipe()
    {
        swipy.enabled = false;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == coinpack)
        {
            GameObject.FindGameObjectWithTag("Score").GetComponent<Score>().GetBigGift();
        }
        swipy.enabled = true;
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
        swipy.enabled = true;
    }
}
