using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: the store knows the products; only a paid answer from the store credits a purchase.
/// Persistent; the copy built when the menu scene loads again destroys itself.
/// </summary>
public class KG_InApp : MonoBehaviour, IStoreListener
{
    public static KG_InApp instance;
    public static KG_InApp Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<KG_InApp>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Each product's value is the diamonds it gives; the full pack gives surfboards instead.
    /// </summary>
    public List<InAppProduct> products;

    IStoreController storeController;

    void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (instance != this)
        {
            return;
        }
        ConfigurationBuilder builder = new ConfigurationBuilder();
        foreach (InAppProduct product in products)
        {
            builder.AddProduct(product.id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public void BuyConsumable(string id)
    {
        if (storeController == null)
        {
            Debug.Log("Store not initialized: " + id);
            return;
        }
        storeController.InitiatePurchase(id);
    }

    /// <summary>
    /// The store calls this only for a paid purchase. The full pack (the selected shop item of that id) adds its
    /// surfboards; any other product credits its diamonds.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string id = e.purchasedProduct.definition.id;
        InAppProduct product = products.Find(x => x.id == id);
        if (product == null)
        {
            Debug.Log("Unknown product: " + id);
            return PurchaseProcessingResult.Complete;
        }
        Item item = Shop.Instance != null ? Shop.Instance.GetItemSelected() : null;
        if (item != null && item.m_Id == id && item.receiveType == ItemType.Full_Pack)
        {
            Shop.Instance.BuyFullPack(id);
        }
        else
        {
            SavedGames.Instance.profile.ProcessBuy(ItemType.Money, ItemType.Diamond, 0, product.value);
        }
        SavedGames.Instance.profile.CompleteBuyInApp();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + " (" + reason + ")");
    }
}
