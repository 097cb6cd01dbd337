/*
 * Keeps one persistent UI root that owns every screen. On Start it copies each screen prefab under
 * itself, inactive and under the prefab's name, then turns on the dialogue screen and shows the
 * splash. DisplayScreen switches screens by name: the current screen becomes the previous one, and
 * after half a second the named screen is activated and sent PlayAnimation while the previous one
 * receives StopAnimation. Entering gameplay loads scene 1, and returning from it loads scene 0.
 * Screens reach the shared slide tweens, language refresh and timed loading overlay through
 * Instance.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// These names must equal the screen prefab names, because screens are looked up by GameObject
/// name.
/// </summary>
public class Screens
{
    public const string splash = "Splash";
    public const string main = "Main";
    public const string shop = "Shop";
    public const string quest = "Quest";
    public const string rank = "Rank";
    public const string bag = "Bag";
    public const string gamePlay = "GamePlay";
    public const string topBar = "TopBar";
    public const string dialogue_Manager = "DialogueManager";
}

[Serializable]
public class Language
{
    public enum Country
    {
        England,
        Vietnam
    }

    public string english;
    public string vietnamese;

    /// <summary>
    /// The Vietnamese text comes first in the parameter order.
    /// </summary>
    public Language(string vietNam, string english)
    {
        this.vietnamese = vietNam;
        this.english = english;
    }

    public string GetLanguage(Country country)
    {
        // Every country other than England gets the Vietnamese text.
        return country == Country.England ? this.english : this.vietnamese;
    }
}

public class UIsManager : MonoBehaviour
{

    #region DECLARATION
    public static UIsManager m_Instance;

    [Header("Screens")]
    public List<GameObject> m_ScreenDatas;
    public List<GameObject> m_ScreensList;
    public GameObject targetScreen;//Current Screen
    public GameObject previousScreen;//Previous Screen
    public GameObject m_LoadPre;
    public GameObject m_Environment;
    public GameObject m_Loading;

    [Header("Animation")]
    public Ease easeStyle = Ease.Linear;
	Tweener tweenStopShop;
	Tweener tweenPlayShop;

	Tweener tweenStopRank;
	Tweener tweenPlayRank;

	Tweener tweenStopQuest;
	Tweener tweenPlayQuest;

	Tweener tweenStopBag;
	Tweener tweenPlayBag;
    #endregion

    #region BASE FUNCTION
    public static UIsManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<UIsManager>();
            }
            return m_Instance;
        }
    }

	void Start () 
	{
        // The m_Instance == this test covers the Instance getter having already found this object
        // before Start ran. Any other existing instance makes this one a duplicate, which is
        // destroyed.
        if (m_Instance == null || m_Instance == this)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
            InitScreen();
           
        }
        else
            Destroy(gameObject);
	}
    #endregion

    #region LANGUAGE
    public Language.Country GetLanguage()
    {
        return SavedGames.Instance.profile.country;
    }

    public void SetLanguage(Language.Country newCountry)
    {
        SavedGames.Instance.profile.SetLanguage(newCountry);
    }
    #endregion

    #region FUNCTION
    void InitScreen()
    {
        m_ScreensList = new List<GameObject>();
        foreach (GameObject screen in m_ScreenDatas)
        {
            var screenCopy = Instantiate(screen, transform);
            // Instantiate appends "(Clone)" to the name; restoring the prefab name keeps the
            // Find-by-name lookups working.
            screenCopy.name = screen.name;
            screenCopy.SetActive(false);
            m_ScreensList.Add(screenCopy);
        }

        //Instante loading
        var loadingS = Instantiate(m_LoadPre, transform);
        loadingS.name = m_LoadPre.name;
        loadingS.SetActive(false);
        m_Loading = loadingS;

        StartGame();
    }

    void StartGame()
    {
        // The dialogue screen is switched on directly instead of through DisplayScreen, so it
        // never becomes the target or previous screen.
        m_ScreensList.Find(x => x.name == Screens.dialogue_Manager).SetActive(true);
        DisplayScreen(Screens.splash);
    }

    public void SplashToMain()
    {
        DisplayScreen(Screens.main);
        m_Environment.SetActive(true);
        ShowTopBar(true);
    }

    void ShowTopBar(bool active)
    {
        m_ScreensList.Find(x => x.name == Screens.topBar).SetActive(active);
    }

    //Play animation ui of target
	public void CheckScreenAnimation(GameObject targetScreen, GameObject prevScreen)
	{
		// Going back from gameplay to main reloads scene 0 before the animation messages are sent.
		if (targetScreen.name == Screens.main && prevScreen.name == Screens.gamePlay)
		{
			ShowTopBar (true);
            SceneManager.LoadScene (0);
        }

        targetScreen.SendMessage("PlayAnimation", SendMessageOptions.DontRequireReceiver);
        // This uses the previousScreen field, which ProcessScreen has just set to the same object
        // as prevScreen.
        previousScreen.SendMessage("StopAnimation", SendMessageOptions.DontRequireReceiver);

    }

	public void PlayAnimationShop(RectTransform panel)
	{
		// Slides the panel's anchored position to zero over 0.5 s; each Stop variant slides it to
		// (x, 0) and runs its callback when the slide ends.
		tweenPlayShop = panel.DOAnchorPos(Vector2.zero, 0.5f).SetEase(easeStyle);
	}

	public void StopAnimationShop(RectTransform panel, float x, Action callback)
	{
		tweenStopShop = panel.DOAnchorPos(new Vector2(x,0), 0.5f).SetEase(easeStyle).OnComplete(()=>
		{
			callback();
		});
	}

	public void PlayAnimationRank(RectTransform panel)
	{
		tweenPlayRank = panel.DOAnchorPos(Vector2.zero, 0.5f).SetEase(easeStyle);
	}

	public void StopAnimationRank(RectTransform panel, float x, Action callback)
	{
		tweenStopRank = panel.DOAnchorPos(new Vector2(x,0), 0.5f).SetEase(easeStyle).OnComplete(()=>
		{
			callback();
		});
	}

	public void PlayAnimationQuest(RectTransform panel)
	{
		tweenPlayQuest = panel.DOAnchorPos(Vector2.zero, 0.5f).SetEase(easeStyle);
	}

	public void StopAnimationQuest(RectTransform panel, float x, Action callback)
	{
		tweenStopQuest = panel.DOAnchorPos(new Vector2(x,0), 0.5f).SetEase(easeStyle).OnComplete(()=>
		{
			callback();
		});
	}

	public void PlayAnimationBag(RectTransform panel)
	{
		tweenPlayBag = panel.DOAnchorPos(Vector2.zero, 0.5f).SetEase(easeStyle);
	}

	public void StopAnimationBag(RectTransform panel, float x, Action callback)
	{
		tweenStopBag = panel.DOAnchorPos(new Vector2(x,0), 0.5f).SetEase(easeStyle).OnComplete(()=>
		{
			callback();
		});
	}

    //Function called from Buttons
    public void DisplayScreen(string screenName)
    {
        // During the wait in ProcessScreen, targetScreen is null, so this check lets any name
        // through at that point.
        if (targetScreen != null && screenName == targetScreen.name)//if click two time to the same screen
            return;

        if (screenName == Screens.main && KG_Admob.Instance)
            KG_Admob.Instance.HideBanner();

        StartCoroutine(ProcessScreen(screenName));
    }

    /// <summary>
    /// Example: from Main, DisplayScreen("Shop") makes Main the previous screen, waits 0.5 s,
    /// activates Shop, then sends PlayAnimation to Shop and StopAnimation to Main. This method
    /// never deactivates a screen itself.
    /// </summary>
    IEnumerator ProcessScreen(string screenName)
    {
        //Hide current screen
        if (targetScreen != null)
        {
            previousScreen = targetScreen;
            targetScreen = null;
        }

        yield return new WaitForSeconds(0.5f);

        //Get next screen to display
        targetScreen = m_ScreensList.Find(x => x.name == screenName);
        // A name that matches no screen re-shows the previous screen as the target, which requires
        // a previous screen to exist.
        if(targetScreen == null)
        {
            previousScreen.SetActive(true);
            targetScreen = previousScreen;
        }
        else
        {
            targetScreen.SetActive(true);
        }

        // On the first switch there is no previous screen, so no animation messages are sent.
        if (previousScreen == null)//First screen (Splash)
        {
            yield return null;
        }
        else 
        {
            //Check and Animaiton between ticker screen
            CheckScreenAnimation(targetScreen, previousScreen);
        }
        //Process screen in game play
		if (screenName == Screens.gamePlay)
		{
			// The top bar is hidden for gameplay; SplashToMain and the return to main turn it back
			// on.
			ShowTopBar (false);
			SceneManager.LoadScene (1);
		} 
        
    }
    //Back to main from other screens
    public void Back()
    {
        if (MainMenu.Instance)
            MainMenu.Instance.EnableAllButton();

        DisplayScreen(previousScreen.name);
    }

    public void UpdateLanguageTargetScreen()
    {
		// Screens that have a CheckAndUpdateLanguage method, such as Treasure, refresh their
		// ConvertLanguage texts.
		targetScreen.SendMessage ("CheckAndUpdateLanguage", SendMessageOptions.DontRequireReceiver);
    }

	public void CheckAndUpdateLanguage(ConvertLanguage[] texts)
    {
        // A null array is ignored, and each element is updated in order.
        if (texts == null) return;

        foreach (var item in texts)
        {
            item.UpdateLanguage();
        }
    }

    IEnumerator DisplayLoading()
    {
        m_Loading.SetActive(true);
        // The overlay stays for a fixed 3 s; overlapping calls each hide it 3 s after their own
        // start.
        yield return new WaitForSeconds(3f);
        m_Loading.SetActive(false);
    }

    public void Loading()
    {
        StartCoroutine(DisplayLoading());
    }

	void OnApplicationQuit()
    {
        // Kills all running tweens on quit, including looping ones.
        DOTween.KillAll();
    }

    #endregion
}
