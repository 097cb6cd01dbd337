/*
 * Shows the player's profile in a bag panel and sends edits to the saved profile and the game
 * scene. When the panel is enabled, it collects child ConvertLanguage texts if none were assigned,
 * copies a signed-in platform user name into the saved profile, then pushes the saved gender and
 * name into UserInfo. Each UserInfo setter writes to SavedGames first, then updates its image and
 * asks Environment to refresh, so the scene reads the new profile values. Opening and closing
 * animations are handled by UIsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Bag : MonoBehaviour
{

    public static Bag instance;
    /// <summary>
    /// Looks up a Bag in the scene on first access and caches it; FindObjectOfType returns null
    /// when none exists.
    /// </summary>
    public static Bag Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Bag>();
            }
            return instance;
        }
    }

    public UserInfo userInfo;
    public Button backButton;
    public Button  btnRemoveItem;
    public RectTransform rectTran;
    public int direction;
    public void PlayAnimation()
    {
        UIsManager.Instance.PlayAnimationBag(rectTran);

    }
    public void StopAnimation()
    {
        // The panel is deactivated only in the completion callback, so it stays visible until the
        // close animation ends.
        UIsManager.Instance.StopAnimationBag(rectTran,direction,()=> {
            gameObject.SetActive(false); });
    }
    void Start()
    {
        backButton.onClick.AddListener(()=> {
            UIsManager.Instance.Back();
            SoundManager.Instance.SoundButtonBack();
        });
        btnRemoveItem.onClick.AddListener(() => {
            RemoveItem();
        });
    }
    public void RemoveItem() {
       
        userInfo.ResetPhuKien();
    }
    public ConvertLanguage[] m_Texts;
    public void CheckAndUpdateLanguage()
    {
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }
    void OnEnable()
    {
        // Returns early when UIsManager.Instance is null, which leaves the texts, name and gender
        // as they were.
        if (UIsManager.Instance == null)
            return;
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        if (SavedGames.Instance)
        {
            // The saved name is replaced by the platform name only while signed in; otherwise the
            // stored name is shown.
            if (UnityEngine.Social.localUser.authenticated)
            {
                SavedGames.Instance.profile.UpdateUserName(UnityEngine.Social.localUser.userName);
            }
            // UpdateGend also saves the gender and refreshes MainMenu and Environment, so each
            // enable triggers those refreshes.
            userInfo.UpdateGend(SavedGames.Instance.profile.gender);
            userInfo.UpdateUsername(SavedGames.Instance.profile.user_Name);

        }
       
    }
}

[System.Serializable]
public class UserInfo {
    public Text userName;
    public PenguinGender[] gender;
    public Image imgSurf;
    public Image imgHeadItem;
    public Image imgScarf;
    public Image imgPenguin;
    public void UpdateUsername(string _name) {
        userName.text = _name;
    }
    public void UpdatePenguin(Sprite _penguin)
    {
        imgPenguin.sprite = _penguin;
    }
    /// <summary>
    /// gend is used as an index into gender: with 1, gender[0] is hidden and gender[1] shown; with
    /// 0, gender[1] is hidden and gender[0] shown. An index outside the array throws after the
    /// profile is already updated.
    /// </summary>
    public void UpdateGend(int gend) {

        SavedGames.Instance.profile.UpdateGender(gend);
        if ( gend == 1)
        {
            gender[0].SetActive(false);
        }
        else {
            gender[1].SetActive(false);
        }
        gender[ gend].SetActive(true);
        MainMenu.Instance.UpdateGoButton();
        Environment.Instance.UpdateSkin();
    }
    /// <summary>
    /// Both images are hidden and the profile is cleared before Environment refreshes, so the scene
    /// reads the cleared values.
    /// </summary>
    public void ResetPhuKien() {
        imgScarf.gameObject.SetActive(false);
        imgHeadItem.gameObject.SetActive(false);
        SavedGames.Instance.profile.ResetPhuKien();
        Environment.Instance.UpdateHeadItem();
        Environment.Instance.UpdateScarf();
    }
    public void UpdateSurf(Sprite _surf)
    {
        if (_surf == null)
            return;
        SavedGames.Instance.profile.UpdateSurf(_surf.name);
        imgSurf.sprite = _surf;
        Environment.Instance.UpdateSurf();
    }
    public void UpdateHeadItem(Sprite _headItem)
    {
        if (_headItem == null)
            return;
        SavedGames.Instance.profile.UpdateHead(_headItem.name);
        // The check reads what UpdateHead stored, not the sprite, so visibility follows the saved
        // ID; a null sprite returns before anything changes.
        if (SavedGames.instance.profile.headItemID == string.Empty)
        {
            imgHeadItem.gameObject.SetActive(false);
        }else
        {
            imgHeadItem.gameObject.SetActive(true);
            imgHeadItem.sprite = _headItem;
        }
        Environment.Instance.UpdateHeadItem();
    }
    public void UpdateScarf(Sprite _scarf)
    {
        if (_scarf == null)
            return;
        SavedGames.Instance.profile.UpdateScarf(_scarf.name);
        // As with the head item, visibility follows the saved scarfID after UpdateScarf rather
        // than the sprite passed in.
        if (SavedGames.instance.profile.scarfID == string.Empty)
        {
            imgScarf.gameObject.SetActive(false);
            
        }else
        {
            imgScarf.gameObject.SetActive(true);
            imgScarf.sprite = _scarf;
        }
        Environment.Instance.UpdateScarf();
    }
}
