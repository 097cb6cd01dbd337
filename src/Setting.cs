/*
 * Settings panel that wires the back, sign-out and about buttons, fills a two-entry language
 * dropdown from the inspector arrays, and binds the sound toggles to the saved profile. Start
 * attaches every listener before pushing saved values into the controls, so those assignments run
 * through the same handlers. Dropdown index 0 maps to England and 1 to Vietnam in both
 * InitDropLanguage and ChangeLanguage. Both languages and flags must hold at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {

    public Transform child;

    public Dropdown m_Drop;
    private ConvertLanguage[] m_TextList;
    public Sprite[] flags;
    public string[] languages;

    public Button backBtton;
    public Button btnConnectGS;
    public Button btnAbout;

    public Toggle m_On;
    public Toggle m_Off;

    public ConvertLanguage[] m_Texts;

    private void Start() {

        backBtton.onClick.AddListener(() => {

            SoundManager.Instance.SoundClickButton();
            // Closes this panel and re-enables the main menu buttons that TopBar's settings button
            // disables.
            DialogueManager.Instance.DisplayDialogue(child, 0.0f);
            if(MainMenu.Instance)
                MainMenu.Instance.EnableAllButton();
        });

        btnConnectGS.onClick.AddListener(() => {

            SoundManager.Instance.SoundClickButton();
            KG_GS.Instance.RequestLogout();
            // The button stays disabled after the sign-out request until OnEnable sets it again
            // from the authentication state the next time the panel is shown.
            btnConnectGS.interactable = false;
        });

        btnAbout.onClick.AddListener(() => {

            SoundManager.Instance.SoundClickButton();
        });

        Dropdown.OptionData[] newLanguages = new Dropdown.OptionData[] {
                    new Dropdown.OptionData(languages[0],flags[0]), 
                    new Dropdown.OptionData(languages[1],flags[1])
        };

        // Entries set in the inspector are cleared first, so they do not shift these indexes.
        m_Drop.options.Clear();
        m_Drop.options.AddRange(newLanguages);

        m_Drop.onValueChanged.AddListener((int index) => {

            ChangeLanguage(index);
        });

        m_On.onValueChanged.AddListener((bool isOn) => {

            SavedGames.Instance.profile.UpdateSound(1);
        });

        m_Off.onValueChanged.AddListener((bool isOn) => {

            SavedGames.Instance.profile.UpdateSound(0);
        });

        // The listeners are already attached, so switching a toggle on here also calls UpdateSound
        // with the saved value. A sound value other than 1 or 0 leaves both toggles untouched.
        if(SavedGames.Instance.profile.sound == 1)
            m_On.isOn = true;
        else if(SavedGames.Instance.profile.sound == 0)
            m_Off.isOn = true;

        InitDropLanguage();
    }

    public void InitDropLanguage() {

        if(UIsManager.Instance.GetLanguage() == Language.Country.England) {
            m_Drop.value = 0;   
        } 
        else if(UIsManager.Instance.GetLanguage() == Language.Country.Vietnam) {
            m_Drop.value = 1;
        }
    }

    public void ChangeLanguage(int value) {

        switch(value) {

            case 0:
                UIsManager.Instance.SetLanguage(Language.Country.England);        
            break;

            case 1:
                UIsManager.Instance.SetLanguage(Language.Country.Vietnam);   
                break;

        }

        // Refreshes the panel's own texts at once; an index other than 0 or 1 leaves the language
        // unchanged but still refreshes.
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }
    
    private void OnEnable() {
        
        if(UIsManager.Instance == null)
            return;
        
        if(m_Texts == null || m_Texts.Length == 0)
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        
        if(Social.localUser.authenticated)
            btnConnectGS.interactable = true;
        else
            btnConnectGS.interactable = false;
    }
}
