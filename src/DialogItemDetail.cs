/*
 * Shows the shop's selected item in a detail dialog with buy and cancel. Display copies the icon,
 * name and price from the Item and sets the quantity label and icon size by receiveType. Buy
 * builds a ProcessBuyItem from the current selection, buys, closes the dialog and plays the buy
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogItemDetail : MonoBehaviour
{
    public Image iconItem;
    public Image iconPrice;

    public Text txtName;
    public Text txtQuantity;
    public Text txtPrice;

    public Button btnBuy;
    public Button btnCancel;

    public Transform child;

    public ConvertLanguage[] m_Texts;

    public ProcessBuyItem buyItem;

    private void OnEnable()
    {
        // Runs before the UIsManager check, so details load even when UIsManager is missing.
        LoadDetail();

        /* Check Language setting */
        if (UIsManager.Instance == null)
            return;

        /* Finding Text for the first time */
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
    }

    public void LoadDetail()
    {
        if (Shop.Instance != null)
        {
            Display(Shop.Instance.GetItemSelected());
        }
            
    }

    public void Display(Item item)
    {
        // A null selection leaves the previous contents shown.
        if (item == null)
            return;

        iconPrice.sprite = item.m_IconPrice.sprite;
        txtName.text = item.m_TxtItemName.text;
        txtPrice.text = item.m_TxtPrice.text;

        // Types not listed keep the icon, size and quantity from the last display; Full_Pack, for
        // example, shows "23" at 320 by 639.
        if (item.receiveType == ItemType.Items)
        {
            InitInfoDetail(item, "1", new Vector2(174.7f,639.91f));
        }
        else if (item.receiveType == ItemType.Accessories)
        {
            InitInfoDetail(item, "1", new Vector2(293.80f, 279.10f));
        }
        else if(item.receiveType == ItemType.Pack_1 || item.receiveType == ItemType.Pack_2)
        {
            InitInfoDetail(item, "5", new Vector2(320f, 639f));
        }
        else if (item.receiveType == ItemType.Full_Pack)
        {
            InitInfoDetail(item, "23", new Vector2(320, 639f));
        }
    }

    public void InitInfoDetail(Item item, string quantity, Vector2 resize)
    {
        iconItem.rectTransform.sizeDelta = resize;
        iconItem.sprite = item.m_IconItemDetail;
        txtQuantity.text = quantity;
    }

    void Start()
    {
        btnCancel.onClick.AddListener(() =>
        {
            DialogueManager.Instance.DisplayDialogue(child);
            SoundManager.Instance.SoundClickButton();
        });

        btnBuy.onClick.AddListener(() =>
        {
            buyItem = new ProcessBuyItem(Shop.Instance.GetItemSelected());
            buyItem.Buy();

            DialogueManager.Instance.DisplayDialogue(child);
            SoundManager.Instance.SoundButtonBuy();
        });
    }
}
