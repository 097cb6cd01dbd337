/*
 * Drives the main menu. Each of the five navigation buttons opens its screen through UIsManager,
 * plays a click sound and locks the menu. DisableAllButton and EnableAllButton switch these
 * buttons together with the top bar, chest and gift box buttons, and disabling the menu unlocks
 * them again. The Go button's sprite and text colors follow the saved gender.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static MainMenu m_Instance;
    public Button btnShop;
    public Button btnRank;
    public Button btnGo;
    public Button btnQuest;
    public Button btnBag;
    public RectTransform buttons;
    public Sprite[] goButtons;
    public Color[] txtGoColors;
    public Color[] txtGoOutLineColors;
    public Image imgGo;
    public Text txtGo;
    public Outline txtGoOutLine;
    public ConvertLanguage[] m_Texts;

    public Ease easeStyle = Ease.Linear;
    public static MainMenu Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<MainMenu>();
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// Acts only when the target is the gameplay screen: it starts loading, then hides the
    /// environment and this menu.
    /// </summary>
    public void StopAnimation()
    {
        if (UIsManager.Instance.targetScreen.name == Screens.gamePlay)
        {            
            UIsManager.Instance.Loading();
            UIsManager.Instance.m_Environment.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        UpdateGoButton();
        btnGo.onClick.AddListener(() =>
        {
            if (!btnGo.interactable)
                return;
            UIsManager.Instance.DisplayScreen(Screens.gamePlay);
            SoundManager.Instance.SoundClickButton();
            // Locks every menu, top-bar, chest and gift box button until the menu is disabled or a
            // dialog calls EnableAllButton.
            DisableAllButton();
        });
        btnShop.onClick.AddListener(() =>
        {
            if (!btnShop.interactable)
                return;
            UIsManager.Instance.DisplayScreen(Screens.shop);
            SoundManager.Instance.SoundClickButton();
            DisableAllButton();
        });
        btnRank.onClick.AddListener(() =>
        {
            if (!btnRank.interactable)
                return;
            UIsManager.Instance.DisplayScreen(Screens.rank);
            SoundManager.Instance.SoundClickButton();
            DisableAllButton();
        });
        btnQuest.onClick.AddListener(() =>
        {
            if (!btnQuest.interactable)
                return;
            UIsManager.Instance.DisplayScreen(Screens.quest);
            SoundManager.Instance.SoundClickButton();
            DisableAllButton();
        });
        btnBag.onClick.AddListener(() =>
        {
            if (!btnBag.interactable)
                return;
            UIsManager.Instance.DisplayScreen(Screens.bag);
            SoundManager.Instance.SoundClickButton();
            DisableAllButton();
        });
        if (SoundManager.Instance)
        {
            SoundManager.Instance.UpdateSound();
        }
    }

    public void UpdateGoButton()
    {
        // gender indexes three parallel arrays, so goButtons, txtGoColors and txtGoOutLineColors
        // each need an entry for every gender value; for example, gender 1 takes element 1 of
        // each.
        int gen = SavedGames.Instance.profile.gender;
        imgGo.sprite = goButtons[gen];
        txtGo.color = txtGoColors[gen];
        txtGoOutLine.effectColor = txtGoOutLineColors[gen];
    }

    public void CheckAndUpdateLanguage()
    {
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }

    public void DisableAllButton()
    {
        ChangeButtonStatus(false);
    }
    public void EnableAllButton()
    {
        ChangeButtonStatus(true);
    }


    void ChangeButtonStatus(bool status)
    {

        // An exception, for example from a missing instance, is logged and ends the remaining
        // assignments, so buttons after the failing line keep their old state.
        try
        {
            btnBag.interactable = status;
            btnGo.interactable = status;
            btnQuest.interactable = status;
            btnRank.interactable = status;
            btnShop.interactable = status;
            TopBar.Instance.btnSettings.interactable = status;
            ChestTimer.Instance.chestButton.interactable = status;
            TopBar.Instance.btnShopGold.interactable = status;
            TopBar.Instance.btnShopDiamond.interactable = status;
            // The gift box follows the status only once its cooldown is over, so enabling never
            // unlocks a box that is still counting down.
            GiftBoxTimer.Instance.UpdateStatus(status);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }

    private void OnEnable()
    {
        if (UIsManager.Instance == null)
            return;
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        if (SoundManager.Instance)
        {
            SoundManager.Instance.SoundBGMusic();
        }
    }

    private void OnDisable()
    {
        // Leaving the menu unlocks the buttons again, so they respond when it is shown next.
        EnableAllButton();
    }
}
