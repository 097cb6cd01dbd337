/*
 * Offers to open a waiting chest at once for diamonds. Every frame Update recomputes the price
 * from ChestTimer's remaining and total wait and copies the chest timer's text into this dialog.
 * Open Now checks the price against the saved profile, charges it and tells ChestTimer to open.
 * Both buttons close the dialog by scaling its child to zero and re-enable the main menu buttons
 * when a main menu exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogWarningTreasure : MonoBehaviour {
    public Button btnOpenNow;
    public Button btnCancel;
    public Transform child;
    public Text m_TxtTimeChest;
    public Text m_TxtDiamond;

    int diamondNeed;
    public int diamondSpend = 20;

    void Start () {
        m_TxtTimeChest.text = string.Empty;
        btnOpenNow.onClick.AddListener(() => 
        {
            OpenNowClick();
            DialogueManager.Instance.DisplayDialogue(child, 0f);
            SoundManager.Instance.SoundClickButton();
            if (MainMenu.Instance)
                MainMenu.Instance.EnableAllButton();
        });
        btnCancel.onClick.AddListener(() =>
        {
            DialogueManager.Instance.DisplayDialogue(child, 0f);
            SoundManager.Instance.SoundClickButton();
            if (MainMenu.Instance)
                MainMenu.Instance.EnableAllButton();
        });
    }

    private void Update()
    {
        CalculateDiamondSpend();
        m_TxtTimeChest.text = ChestTimer.Instance.m_ChestTimer.text;
    }

    /// <summary>
    /// Price is diamondSpend scaled by remaining wait over total wait: secondsWait holds the seconds
    /// left and msToWait the whole wait, e.g. 1800 s left of 3600 s, 20 spend gives 10.
    /// </summary>
    public void CalculateDiamondSpend()
    {
        float secondsLeft = ChestTimer.Instance.secondsWait;
        float totalSeconds = ChestTimer.Instance.msToWait / 1000f;

        // The cast truncates, so 1799 s left of 3600 s with a spend of 20 gives 9.99 and shows 9.
        diamondNeed = (int)((secondsLeft * diamondSpend)/ (totalSeconds));

        m_TxtDiamond.text = diamondNeed.ToString();
    }

    public void OpenNowClick()
    {
        // When the profile can't pay, the buy-warning dialog opens and this one closes, and
        // nothing is charged or opened.
        if (!SavedGames.Instance.profile.CheckPriceToBuy(ItemType.Diamond, diamondNeed))
        {
            DialogueManager.Instance.DisplayDialogue(DialogueString.warningBuyDlg, 1);
            DialogueManager.Instance.DisplayDialogue(child, 0f);
            return;
        }
        SavedGames.instance.profile.ProcessBuy(ItemType.Diamond,ItemType.Diamond, diamondNeed, 0,string.Empty);
        ChestTimer.Instance.checkOpenNow = true;
        ChestTimer.Instance.OpenNow();
    } 
}
