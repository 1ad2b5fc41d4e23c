using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPController : MonoBehaviour, IStoreListener
{
    // All available shop products.
    private List<IAPProduct> _products = new List<IAPProduct>();

    // Unity IAP objects
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public IAPProduct GetProduct(string id)
    {
        return _products.Find(x => x.ID.Equals(id));
    }


    public void BuyProduct(string productId)
    {
        IAPProduct product = _products.Find(x => x.ID.Equals(productId, System.StringComparison.OrdinalIgnoreCase));
        if (product == null)
        {
            Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + productId);
            return;
        }

        product.Consume();
        UserPreferences.instance.Save();
    }

    public string GetProductLocalizedPriceString(string productId)
    {
        if (!IsInitialized())
        {
            return "";
        }

        Product product = m_StoreController.products.WithID(productId);
        if (product != null)
        {
            return product.metadata.localizedPriceString;
        }
        return "";
    }

    protected bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    protected void InitializePurchasing()
    {
        // list of products initialization
        InitializeProducts();

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // all available products
        foreach(IAPProduct p in _products)
        {
            builder.AddProduct(p.ID, p.ProductType);
        }

        // will run OnInitialized cb
        UnityPurchasing.Initialize(this, builder);
    }

    protected void InitializeProducts()
    {
        _products.Add(new IAPCoinsProduct("mrshot_coins1", 3_000));
        _products.Add(new IAPCoinsProduct("mrshot_coins2", 7_000));
        _products.Add(new IAPCoinsProduct("mrshot_coins3", 20_000));
        _products.Add(new IAPCoinsProduct("mrshot_coins4", 70_000));

        _products.Add(new IAPNoAdsProduct("mrshot_noads"));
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
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("Restoring started...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                Debug.Log("Restore continuing: " + result);
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("Restore FAIL. Not supported platform");
        }
    }

    /* IStoreListenerCallbacks */
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFaile: " + error);
    }

    // shop product purchased
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Zakupiono: " + e.purchasedProduct.definition.id);
        IAPProduct product = _products.Find(x => x.ID.Equals(e.purchasedProduct.definition.id, System.StringComparison.OrdinalIgnoreCase));
        if (product == null)
        {
            Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + e.purchasedProduct.definition.id); 
            return PurchaseProcessingResult.Complete;
        }

        product.Consume();
        UserPreferences.instance.Save();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("PurchaseFailed. Product: " + product.definition.storeSpecificId + " reason: "+ failureReason);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("On Initialized: PASS");

        // controller is set
        m_StoreController = controller;

        m_StoreExtensionProvider = extensions;
    }
}
