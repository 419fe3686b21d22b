using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store behind the store buttons: sets up the three products at Start, starts their purchases
/// and the restore. A confirmed cookie purchase adds cookies as a picked-up cookie does.
/// </summary>
public class IAPController : MonoBehaviour, IStoreListener
{
    public const string CookiesProduct = "cookies";
    public const string NoAdsProduct = "no_ads";
    public const string BuyTheDevsProduct = "buy_the_devs";

    public int cookieAmount = 500;

    IStoreController StoreController;
    IExtensionProvider StoreExtensions;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(CookiesProduct, ProductType.Consumable);
        builder.AddProduct(NoAdsProduct, ProductType.NonConsumable);
        builder.AddProduct(BuyTheDevsProduct, ProductType.Subscription);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyConsumable()
    {
        BuyProduct(CookiesProduct);
    }

    public void BuyNonConsumable()
    {
        BuyProduct(NoAdsProduct);
    }

    public void BuySubscription()
    {
        BuyProduct(BuyTheDevsProduct);
    }

    void BuyProduct(string productId)
    {
        if (StoreController == null)
        {
            Debug.Log("Purchase of " + productId + " failed: the store is not ready");
            return;
        }
        StoreController.InitiatePurchase(productId);
    }

    public void RestorePurchases()
    {
        if (StoreExtensions == null)
        {
            Debug.Log("Restore failed: the store is not ready");
            return;
        }
        StoreExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("Restore purchases: " + (result ? "done" : "failed")));
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        StoreController = controller;
        StoreExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store setup failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        if (id == CookiesProduct)
        {
            gameControllerScript.Money += cookieAmount;
            gameControllerScript.GlobalSave_Money.myMoney = gameControllerScript.Money;
            new SaveLoadMoney().Save("savem.xml", gameControllerScript.GlobalSave_Money);
        }
        else
        {
            // The game has no ads and no subscriber perk to switch.
            Debug.Log("Bought " + id);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
