/*
 * Runs a five-minute cooldown (300000 ms) on a gift box that is opened after an ad. The last
 * opening time is kept in ticks, both in a field and in PlayerPrefs, so the wait survives
 * restarts, and IsChestReady compares the elapsed time with msToWait. While the button is not
 * interactable, a one-second timer rebuilds the countdown string, and Update copies it to the
 * label and unlocks the button once the wait is over. Clicking a ready box shows the ad, records
 * the time and opens the lucky chest dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Timers;

public class GiftBoxTimer : MonoBehaviour {
    public static GiftBoxTimer m_Instance;
    public Text m_GiftTimer;
    public GameObject m_ViewAds;
    public Button btnGiftBox;
    public GameObject imgGiftBox;

    /// <summary>
    /// Stays 0 when no time was saved, which makes the elapsed time huge and the box ready.
    /// </summary>
    ulong lastGiftOpen;
    System.Timers.Timer timer;
    System.TimeSpan ts;
    float msToWait = 300000f;
    string strRemain = string.Empty;

    public static GiftBoxTimer Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<GiftBoxTimer>();
            }

            return m_Instance;
        }
    }
    void Start () {
        btnGiftBox.onClick.AddListener(() => 
        {
            if (!btnGiftBox.interactable )
                return;
            if (IsChestReady())
            {
                SoundManager.Instance.SoundClickButton();
                KG_Admob.Instance.ViewAds();
                ChestClick();
                DialogueManager.Instance.DisplayDialogue(DialogueString.luckyChestGame, 1);
            }
            else
            {
                btnGiftBox.interactable = false;
            }

            if (MainMenu.Instance)
                MainMenu.Instance.DisableAllButton();
        });
        if (!PlayerPrefs.HasKey("LastGiftBoxOpen"))
        {
            btnGiftBox.interactable = true;
            ReadyOpen();
        }    
        else
        {
            lastGiftOpen = ulong.Parse(PlayerPrefs.GetString("LastGiftBoxOpen"));
            CannotOpen();
        }    
        if (!IsChestReady())
        {
            btnGiftBox.interactable = false;
        }
        else
        {
            ReadyOpen();
        }    
        
       
    }

    public void UpdateStatus(bool status)
    {
        if(IsChestReady())
            btnGiftBox.interactable = status;
    }

    private void Update()
    {
        if(!btnGiftBox.IsInteractable())
        {
            // The timer callback only builds strRemain, since Elapsed runs on a thread-pool
            // thread; the label is set here on the main thread.
            m_GiftTimer.text = strRemain;
            if (IsChestReady())
            {
                ReadyOpen();
                btnGiftBox.interactable = true;
            }
        }    
    }

    private void UpdateRemaining()
    {
        if (!btnGiftBox.IsInteractable())
        {
            // For example, 90 s elapsed leaves 210 s, shown as "3m 30s"; the seconds part is
            // padded to two digits.
            ulong diff = ((ulong)DateTime.Now.Ticks - lastGiftOpen);
            ulong elapsedMs = diff / TimeSpan.TicksPerMillisecond;
            float secRemaining = (msToWait - elapsedMs) / 1000f;

            string r = "";
            r += ((int)secRemaining / 60).ToString() + "m ";
            r += ((int)secRemaining % 60).ToString("00") + "s";

            strRemain = r;
        }
    }
    public void ChestClick()
    {
        lastGiftOpen = (ulong)DateTime.Now.Ticks;
        PlayerPrefs.SetString("LastGiftBoxOpen", DateTime.Now.Ticks.ToString());
        btnGiftBox.interactable = false;
        CannotOpen();
        UpdateRemaining();
    }

    public void OpenNow()
    {
        // Backdates the saved time by 72,000,000,000 ticks (7,200 s), more than the 300 s wait, so
        // the box reads as ready when Start next loads this value; lastGiftOpen itself is not
        // changed.
        PlayerPrefs.SetString("LastGiftBoxOpen", (DateTime.Now.Ticks - 72000000000).ToString());
    }

    public void ReadyOpen()
    {
        m_GiftTimer.text = "";
        m_ViewAds.SetActive(true);
        imgGiftBox.SetActive(true);
    }
    
    public void CannotOpen()
    {
        m_ViewAds.SetActive(false);
        imgGiftBox.SetActive(false);
    }
    
    /// <summary>
    /// elapsedMs is converted to float, so the difference can go negative. Ready means more than
    /// 300000 ms have passed.
    /// </summary>
    public bool IsChestReady()
    {

        ulong diff = ((ulong)DateTime.Now.Ticks - lastGiftOpen);
        ulong elapsedMs = diff / TimeSpan.TicksPerMillisecond;
        float secRemaining = (msToWait - elapsedMs) / 1000f;

        if (secRemaining < 0)
            return true;

        return false;
    }

    /// <summary>
    /// Waits for the end of the frame, then starts a fresh timer on every enable; OnDisable stops
    /// and disposes it.
    /// </summary>
    public IEnumerator ShowTimeRemaining()
    {
        yield return new WaitForEndOfFrame();
        timer = new System.Timers.Timer();
        timer.Interval = 1000;
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
        UpdateRemaining();
    }

    void OnTimerElapsed(object sender, EventArgs e)
    {        
        UpdateRemaining();
    }

    private void OnDisable()
    {
        Stop();
    }

    private void OnEnable()
    {
        StartCoroutine(ShowTimeRemaining());
    }

    public void Stop()
    {
        if (timer != null)
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
