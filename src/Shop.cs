/*
 * Handles the shop's item buttons and purchases. On a click, each Item stores itself as Shop's
 * selected item and then opens the detail or buy dialog, or starts a store purchase.
 * ProcessBuyItem turns an item's shown price and quantity into a purchase. It checks the paying
 * currency, adds the item and any pack pieces to the saved bag, records the payment, and asks Shop
 * to refresh the active items. That refresh uses ItemInfo to switch each view between owned and
 * for sale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
    
    public static Item instance;
    /// <summary>
    /// Returns the cached item, or else the first Item found in the scene; which entry that is does
    /// not depend on any selection.
    /// </summary>
    public static Item Instance {

        get {

            if(instance == null) {

                instance = FindObjectOfType<Item>();
            }
            return instance;
        }
    }

    public string m_Id;
    public ItemType receiveType;
    public ItemType buyType;

    public Button btnItem;
    public Button btnBuy;

    public Sprite m_IconItemDetail;
    public Image m_Icon;
    public Image m_IconPrice;
    public Text m_TxtQuantity;
    public Text m_TxtPrice;
    public Text m_TxtItemName;

    public GameObject m_Info;
    public GameObject m_Bought;

    public ProcessBuyItem buyItem;

    public ConvertLanguage[] m_Texts;

    void Start() {

        InitItem();

        // Both handlers store this item as the shop's selection before acting, so the selection is
        // already set when a dialog opens.
        btnItem.onClick.AddListener(() => {
            
            SetItemSelected();
            PressButtonItem();
            SoundManager.Instance.SoundButtonBuy();
        });

        btnBuy.onClick.AddListener(() => {

            SetItemSelected();
            PressButtonBuy();
            SoundManager.Instance.SoundButtonBuy();
        });
    }

    public void InitItem() {

        transform.localScale = Vector3.one;
    }

    void SetItemSelected() {

        Shop.Instance.SetItemSelected(this);
    }

    public void BuyInAppPurchase() {

        Debug.Log("Buy in-app ID: " + m_Id);
    }

    public void CheckBought() {

        // Skips entries that lack either view object, because ItemInfo calls SetActive on both.
        if(m_Info == null || m_Bought == null)
            return;

        ItemInfo.CheckBought(receiveType, this);
    }

    void PressButtonItem() {
        
        // Items, packs and accessories open the detail dialog, Skin and Gold go straight to
        // buying, and any other type does nothing.
        if(receiveType == ItemType.Items || 
            receiveType == ItemType.Full_Pack ||
            receiveType == ItemType.Pack_1 || 
            receiveType == ItemType.Pack_2 ||
            receiveType == ItemType.Accessories) {
            DialogueManager.Instance.DisplayDialogue(DialogueString.itemDetailDlg, 1.0f);
        }
        if(receiveType == ItemType.Skin || receiveType == ItemType.Gold) {
            PressButtonBuy();
        }
    }

    public void PressButtonBuy() {
        
        // Items paid in game currency open the confirmation dialog; items paid with real money go
        // to the store purchase keyed by m_Id.
        if(buyType != ItemType.Money) {
            DialogueManager.Instance.DisplayDialogue(DialogueString.buyDlg, 1.0f);
            return;
        }
        else {
            KG_InApp.Instance.BuyConsumable(m_Id);
        }
    }

    public void UpdateLanguage() {
        
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }

    private void OnEnable() {
        
        if(UIsManager.Instance == null)
            return;
        
        if(m_Texts == null || m_Texts.Length == 0)
            m_Texts = GetComponentsInChildren<ConvertLanguage>();

        // Runs on every re-enable, so an item that was inactive during a purchase shows its
        // current owned state when it appears again.
        CheckBought();
    }

}

public class Shop : MonoBehaviour {

    public static Shop m_Instance;
    public static Shop Instance {

        get {

            if(m_Instance == null) {

                m_Instance = FindObjectOfType<Shop>();
            }
            return m_Instance;
        }
    }

    public Button backBtton;
    public Item itemSelected;

    private ConvertLanguage[] m_TextList;
    public ShopItemList shopItemList;
    public RectTransform rectTran;
    public int direction;

    public ItemInfo buyStatus;

    public ConvertLanguage[] m_Texts;

    public void PlayAnimation() {

        UIsManager.Instance.PlayAnimationShop(rectTran);
    }

    public void StopAnimation() {

        // The panel is deactivated only in the callback that runs after the closing animation
        // ends.
        UIsManager.Instance.StopAnimationShop(rectTran, direction, ()=> {
            gameObject.SetActive(false);
        });
    }

    void Start() {

        backBtton.onClick.AddListener(() => {

            UIsManager.Instance.Back();
            SoundManager.Instance.SoundButtonBack();
        });

        m_TextList = GetComponentsInChildren<ConvertLanguage>();

        foreach(ConvertLanguage text in m_TextList) {
            text.UpdateLanguage();
        }
    }

    public void CheckAndUpdateLanguage() {

        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
        UpdateItemLanguage();
    }

    public void UpdateItemLanguage() {
        
        foreach(Item item in shopItemList.m_content.GetComponentsInChildren<Item>()) {
            
            item.UpdateLanguage();
        }
    }

    public void UpdateItemBought() {

        // GetComponentsInChildren without the include-inactive flag returns only active items;
        // inactive ones refresh through their own OnEnable.
        foreach(Item item in shopItemList.m_content.GetComponentsInChildren<Item>()) {

            item.CheckBought();
        }
    }

    private void OnEnable() {
        
        if(UIsManager.Instance == null)
            return;
        
        if(m_Texts == null || m_Texts.Length == 0)
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
    }

    public Item GetItemSelected() {

        return itemSelected;
    }

    public void SetItemSelected(Item item) {
        
        itemSelected = item;
    }

    public void BuyFullPack(string id) {

        // Adds all 18 gold and 5 diamond pieces, passing true for each piece, then adds the pack
        // id with false and refreshes every active item view.
        for(int i=1; i<=18; i++) {

            SavedGames.Instance.profile.AddItem("surf_gold_" + i, true);
        }

        for(int i=1; i<=5; i++) {

            SavedGames.Instance.profile.AddItem("surf_diamond_" + i, true);
        }

        SavedGames.Instance.profile.AddItem(id, false);
        UpdateItemBought();
    }
}


public class ProcessBuyItem {

    public int quantity;
    public int price;

    public Item item;

    /// <summary>
    /// Builds a purchase from the item's displayed texts; a null item leaves item null and price
    /// and quantity at zero.
    /// </summary>
    public ProcessBuyItem(Item _item) {

        if(_item == null)
            return;

        item = _item;

        //convert price
        if(item.receiveType != ItemType.Full_Pack)
            price = int.Parse(item.m_TxtPrice.text);
        
        //convert quantity
        if(item.receiveType == ItemType.Items || item.receiveType == ItemType.Accessories) {
            // Quantity is fixed per type: 1 for single items, 5 for a pack and 10 for the full
            // pack. Other types, such as Gold, read it from the quantity text.
            quantity = 1;
        }
        else if(item.receiveType == ItemType.Pack_1 || item.receiveType == ItemType.Pack_2) {
            quantity = 5;
        }
        else if(item.receiveType == ItemType.Full_Pack) {
            quantity = 10;
        }
        else
            quantity = int.Parse(item.m_TxtQuantity.text);
    }

    public void Buy() {

        if(item.buyType != ItemType.Money) {

            //check money
            if(!SavedGames.Instance.profile.CheckPriceToBuy(item.buyType, price)) {
                DialogueManager.Instance.DisplayDialogue(DialogueString.warningBuyDlg, 1.0f);
                return;
            }

            CheckAndAddItemToBag(item);
            SavedGames.Instance.profile.ProcessBuy(item.buyType, item.receiveType, price, quantity, string.Empty);
        }
        else {
            KG_InApp.Instance.BuyConsumable(item.m_Id);
        }

        //update shop item
        if(item.receiveType == ItemType.Items || item.receiveType == ItemType.Accessories
            || item.receiveType == ItemType.Pack_1 || item.receiveType == ItemType.Pack_2
            || item.receiveType == ItemType.Full_Pack) {
            // Only types with an owned view are refreshed, since Skin and Gold always show as not
            // bought.
            Shop.Instance.UpdateItemBought();
        }
    }

    public void CheckAndAddItemToBag(Item _item) {
        
        // The item id is always added. Packs also add their five pieces; Pack_1, for example, adds
        // surf_gold_1 to surf_gold_5.
        SavedGames.Instance.profile.AddItem(_item.m_Id, false);

        if(_item.receiveType == ItemType.Pack_1) {
            AddPack1ToBag();
        }
        else if(_item.receiveType == ItemType.Pack_2) {
            AddPack2ToBag();
        }
    }

    public void AddPack1ToBag() {

        for(int i=1; i<=5; i++) {
            SavedGames.Instance.profile.AddItem("surf_gold_" + i, false);
        }
    }

    public void AddPack2ToBag() {
        
        for(int i=1; i<=5; i++) {
            SavedGames.Instance.profile.AddItem("surf_diamond_" + i, false);
        }
    }

    public void AddFullPackToBag(string itemID) {

        // Adds gold 1 to 5 and diamond 1 to 5, then gold 6 to 18, for 18 gold and 5 diamond pieces
        // before the pack id.
        AddPack1ToBag();
        AddPack2ToBag();
        for(int i=6; i<=18; i++)
        {
            SavedGames.Instance.profile.AddItem("surf_gold_" + i, false);
        }

        SavedGames.Instance.profile.AddItem(itemID, false);
    }
}
