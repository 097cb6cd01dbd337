/*
 * Yes/No dialog for buying the shop's selected item. Both buttons close it by passing child to
 * DialogueManager and play a click; only Yes builds a ProcessBuyItem and calls Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBuy : MonoBehaviour
{
    public Button btnYes;
    public Button btnNo;

    public ProcessBuyItem buyItem;

    public Transform child;

    public ConvertLanguage[] m_Texts;

    void Start()
    {
        btnNo.onClick.AddListener(() =>
        {
            DialogueManager.Instance.DisplayDialogue(child);
            SoundManager.Instance.SoundClickButton();
        });

        btnYes.onClick.AddListener(() =>
        {
            // The selection is read at click time, so it is whatever Shop holds when Yes is
            // pressed.
            buyItem = new ProcessBuyItem(Shop.Instance.GetItemSelected());
            buyItem.Buy();

            DialogueManager.Instance.DisplayDialogue(child);
            SoundManager.Instance.SoundClickButton();
        });
    }

    private void OnEnable()
    {
        /* Check Language setting */
        if (UIsManager.Instance == null)
            return;

        /* Finding Text for the first time */
        if (m_Texts == null || m_Texts.Length == 0)
        {
            // Filled only while empty, so later enables reuse the same array.
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
    }
}
