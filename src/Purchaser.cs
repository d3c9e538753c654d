/*
 * Sets up Unity IAP with two non-consumable products and applies their effects to the saved
 * Utils.ins data. The controller and extension fields are static, so initialization runs once
 * across all instances, and OnInitialized fills them. IsInitialized checks both fields before any
 * purchase or restore. The buy methods start an asynchronous purchase, and the store later calls
 * ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
 
public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider; 

	public static string remove_Ads_NonConsumable = "remove_ads";
	public static string unlockall_level = "unlock_levels";

	private static Action<bool> ar;
 
    void Start()
    {
        // The static controller stays set across scene loads, so later instances skip initializing
        // again.
        if (m_StoreController == null)
        {
            InitializePurchasing(); 
        } 
    }
 
    public void InitializePurchasing() 
    {
        if (IsInitialized())
        {
            return;
        } 
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(remove_Ads_NonConsumable, ProductType.NonConsumable);
		builder.AddProduct(unlockall_level, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }
 
 
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	public void Buy_remove_Ads()
	{
		BuyProductID(remove_Ads_NonConsumable);
	}

	public void Buy_unlockall_level()
	{
		BuyProductID(unlockall_level);
	}

    void BuyProductID(string productId) 
    {
        if (IsInitialized())
        { 
			Product product = m_StoreController.products.WithID(productId);
 
			// The product must exist in the store catalog and be currently purchasable.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
 
				// Returns at once; the result arrives later through ProcessPurchase or
				// OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
        } 
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
 
     
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        } 
        // Restoring is only attempted on Apple platforms. Restored purchases come back through
        // ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) 
        { 
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                }); 
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

  
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
    {
        Debug.Log("OnInitialized: PASS");
      
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
 
 
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
 
   
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Product ids are compared ordinally, so they must match the store ids exactly, case
		// included.
		if (String.Equals (args.purchasedProduct.definition.id, remove_Ads_NonConsumable, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("yahoooooooooo ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Utils.ins.isRemAds = true;
            Utils.SerializeObject(Utils.ins);
		} 

		else if (String.Equals (args.purchasedProduct.definition.id, unlockall_level, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("yahoooooooooo ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			print ("yahooooooooooooooooo unlockall_level purchased");

            // 17 opens every level, since the last level button needs a value above 15.
            Utils.ins.Total_Lvl_Unlocked = 17;
            Utils.SerializeObject(Utils.ins);
		}
			// Returns Complete for every product, including ids matched by neither branch, which
			// tells the store the transaction is finished.
			return PurchaseProcessingResult.Complete;
	}

 
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
