/*
 * Top bar with settings and shop buttons and animated gold and diamond counters. Init sets the
 * shown text and the cached totals. UpdateInformation compares the saved profile totals with the
 * cache and, when they differ, counts the label from the cached value to the new one over one
 * second. The cache changes only when a count finishes, so a call made during a count starts
 * another count from the old cached value.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopBar : MonoBehaviour {

    public static TopBar m_Instance;
    public static TopBar Instance {

        get {

            if(m_Instance == null) {

                m_Instance = FindObjectOfType<TopBar>();
            }
            return m_Instance;
        }
    }

    public Button btnSettings;
    public Button btnShopGold;
    public Button btnShopDiamond;

    public Text m_TxtDiamond;
    public Text m_TxtGold;

    private int diamond;
    private int gold;

    public Ease easeStyle = Ease.Linear;

    void Start() {

        btnSettings.onClick.AddListener(() => {

            if(!btnSettings.interactable)
                return;
            
            DialogueManager.Instance.DisplayDialogue(DialogueString.settingDlg, 1.0f);
            SoundManager.Instance.SoundClickButton();
            // Main menu buttons are disabled while the settings dialog is open; the settings
            // panel's back button enables them again.
            if(MainMenu.Instance)
                MainMenu.Instance.DisableAllButton();
        });

        btnShopGold.onClick.AddListener(() => {

            if(!btnShopGold.interactable)
                return;

            // The gold and diamond buttons both open the same shop screen.
            UIsManager.Instance.DisplayScreen(Screens.shop);

            if(MainMenu.Instance)
                MainMenu.Instance.DisableAllButton();
        });

        btnShopDiamond.onClick.AddListener(() => {

            if(!btnShopDiamond.interactable)
                return;

            UIsManager.Instance.DisplayScreen(Screens.shop);

            if(MainMenu.Instance)
                MainMenu.Instance.DisableAllButton();
        });
    }

    public void Init(string goldStr, string diamondStr) {

        m_TxtDiamond.text = diamondStr;
        m_TxtGold.text = goldStr;

        // Both strings must be plain integers, or int.Parse throws after the labels have already
        // been set.
        gold = int.Parse(goldStr);
        diamond = int.Parse(diamondStr);
    }

    public void UpdateDiamond() {

        var value = SavedGames.Instance.profile.user_Diamond;

        if(value == diamond)
            return;
        
        DiamondAnimation(diamond, value);
    }

    public void UpdateGold() {

        int value = SavedGames.Instance.profile.user_Gold;

        if(value == gold)
            return;

        GoldAnimation(gold, value);
    }

    public void UpdateInformation() {

        UpdateDiamond();
        UpdateGold();
    }

    public void GoldAnimation(int oldValue, int newValue) {
        
        SoundManager.Instance.SoundGold();
        // The getter always returns oldValue and the setter only writes the label, so going from
        // 120 to 150 shows rising values that end at 150.
        DOTween.To(()=> oldValue, x=> m_TxtGold.text = x.ToString(), newValue, 1.0f)
            .SetEase(easeStyle).OnComplete(() => {
                
                gold = newValue;
            });
    }

    public void DiamondAnimation(int oldValue, int newValue) {
        
        SoundManager.Instance.SoundDiamond();
        DOTween.To(()=> oldValue, x=> m_TxtDiamond.text = x.ToString(), newValue, 1.0f)
            .SetEase(easeStyle).OnComplete(() => {
                
                diamond = newValue;  
            });
    }
}
