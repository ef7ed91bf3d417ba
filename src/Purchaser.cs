using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener {
    /// <summary>
    /// General product IDs. ProcessPurchase matches purchases against these, not against the
    /// store-specific IDs below.
    /// </summary>
    public static string buy5000 = "buy5000";
    public static string buy10000 = "buy10000";
    public static string buy20000 = "buy20000";
    public static string buy50000 = "buy50000";
    public static string buy100000 = "buy100000";
    /// <summary>
    /// The as_ IDs are mapped to the Apple App Store and the pm_ IDs to Google Play in
    /// InitializePurchasing.
    /// </summary>
    public static string as_buy5000 = "as_buy5000";
    public static string as_buy10000 = "as_buy10000";
    public static string as_buy20000 = "as_buy20000";
    public static string as_buy50000 = "as_buy50000";
    public static string as_buy100000 = "as_buy100000";

    public static string pm_buy5000 = "pm_buy5000";
    public static string pm_buy10000 = "pm_buy10000";
    public static string pm_buy20000 = "pm_buy20000";
    public static string pm_buy50000 = "pm_buy50000";
    public static string pm_buy100000 = "pm_buy100000";
    public static string freeCheckpoint = "free_checkpoint";

    public static string appStoreFreeCheckpoint = "free_checkpoint_app";
    public static string googlePlayFreeCheckpoint = "free_checkpoint_pm";
    /// <summary>
    /// Static, so a later Purchaser instance sees a controller that an earlier one initialized, and
    /// Start skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.




    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }


    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.


        builder.AddProduct(buy5000, ProductType.Consumable, new IDs{
            {  as_buy5000, AppleAppStore.Name },
            {  pm_buy5000, GooglePlay.Name },
        });

        builder.AddProduct(buy10000, ProductType.Consumable, new IDs{
            {  as_buy10000, AppleAppStore.Name },
            {  pm_buy10000, GooglePlay.Name },
        });

        builder.AddProduct(buy20000, ProductType.Consumable, new IDs{
            {  as_buy20000, AppleAppStore.Name },
            {  pm_buy20000, GooglePlay.Name },
        });

        builder.AddProduct(buy50000, ProductType.Consumable, new IDs{
            {  as_buy50000, AppleAppStore.Name },
            {  pm_buy50000, GooglePlay.Name },
        });

        builder.AddProduct(buy100000, ProductType.Consumable, new IDs{
            {  as_buy100000, AppleAppStore.Name },
            {  pm_buy100000, GooglePlay.Name },
        });

        // NonConsumable, so the store keeps it as owned, and on Apple devices RestorePurchases can
        // deliver it again through ProcessPurchase.
        builder.AddProduct(freeCheckpoint, ProductType.NonConsumable, new IDs {
        {  appStoreFreeCheckpoint, AppleAppStore.Name },
        {  googlePlayFreeCheckpoint, GooglePlay.Name },
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy5000()
    {
        BuyProductID(buy5000);
    }

    public void Buy10000()
    {
        BuyProductID(buy10000);
    }

    public void Buy20000()
    {
        BuyProductID(buy20000);
    }

    public void Buy50000()
    {
        BuyProductID(buy50000);
    }

    public void Buy100000()
    {
        BuyProductID(buy100000);
    }

    public void BuyFreeCheckpoint()
    {
        BuyProductID(freeCheckpoint);
    }


    /// <summary>
    /// If OnInitialized has not run yet, this only logs, so a button pressed during start-up buys
    /// nothing.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing 
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }


        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // Called when Unity Purchasing has finished initializing.
    // Required method from IStoreListener interface.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.


        m_StoreExtensionProvider = extensions;
    }

    // Called when Unity Purchasing could not be initialized.
    // Required method from IStoreListener interface.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    // Called when a purchase has been completed.
    // Required method from IStoreListener interface.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A coin pack has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, buy5000, StringComparison.Ordinal))
        {

            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // gold is a static counter. This addition reaches storage only through the save at the
            // end of this method.
            MoneyAndMainFenceManager.gold += 5000;
            // Every coin pack writes the same AdsStatus value to PlayerPrefs.
            PlayerPrefs.SetString("AdsStatus","18011986");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, buy10000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            MoneyAndMainFenceManager.gold += 10000;
            PlayerPrefs.SetString("AdsStatus", "18011986");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, buy20000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            MoneyAndMainFenceManager.gold += 20000;
            PlayerPrefs.SetString("AdsStatus", "18011986");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, buy50000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            MoneyAndMainFenceManager.gold += 50000;
            PlayerPrefs.SetString("AdsStatus", "18011986");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, buy100000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            MoneyAndMainFenceManager.gold += 100000;
            PlayerPrefs.SetString("AdsStatus", "18011986");
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Saves after every delivered product, recognized or not, before Complete is returned.
        // Complete tells Unity Purchasing the purchase is finished, so it is not redelivered at
        // the next launch.
        UtilityManager.Instance.SaveAllInformationToFiles();

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }


    // Called when a purchase did not succeed.
    // Required method from IStoreListener interface.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
