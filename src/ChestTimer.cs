/*
 * Runs a cooldown chest. The time of the last opening is kept as DateTime ticks in PlayerPrefs
 * under "LastChestOpen", and the chest counts as ready once msToWait milliseconds have passed or
 * checkOpenNow is set. Start wires the button and picks the first state. A System.Timers.Timer
 * created on each enable rebuilds the remaining-time string once a minute, and Update copies that
 * string to the label every frame until the chest turns ready and the wobble animation starts.
 * Clicking a ready chest saves a new timestamp, restarts the countdown, swaps to the open sprite
 * and shows the reward list a second later.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ChestTimer : MonoBehaviour
{
    public static ChestTimer m_Instance;
    /// <summary>
    /// Cooldown length in milliseconds, compared with elapsed ms, so the default 5000 is a
    /// five-second wait.
    /// </summary>
    public float msToWait = 5000;
    /// <summary>
    /// Seconds left as of the last UpdateRemaining call.
    /// </summary>
    public float secondsWait;
    /// <summary>
    /// Makes IsChestReady report ready whatever the elapsed time; ChestClick clears it.
    /// </summary>
    public bool checkOpenNow;
    /// <summary>
    /// False while counting down; Update polls readiness only in that state and then sets it true,
    /// so the ready animation starts once per countdown.
    /// </summary>
    private bool chestReady;

    public Text m_ChestTimer;

    public Button chestButton;
    public Ease easeStyle = Ease.Linear;

    public GameObject m_EffectTreasureOpen, m_EffectTreasureClose;

    public Sprite[] m_TreasureSprite;
    public Image m_TreasureImage;


    /// <summary>
    /// Built by UpdateRemaining, which may run on the timer thread, and copied into m_ChestTimer by
    /// Update on the main thread.
    /// </summary>
    private string strRemain = string.Empty;

    /// <summary>
    /// Zero when no key was saved, which makes the elapsed time huge and the chest ready.
    /// </summary>
    private ulong lastChestOpen;
    System.Timers.Timer timer;
    TimeSpan ts;
    public static ChestTimer Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<ChestTimer>();
            }
            return m_Instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Clicks on a non-interactable button are ignored; a ready chest is reset and opened,
        // otherwise a warning dialog appears, and main menu buttons are disabled in both cases.
        chestButton.onClick.AddListener(() =>
        {
            if (!chestButton.interactable)
                return;

            if (IsChestReady())
            {
                ChestClick();      
                DisplayTreasureOpen();
                SoundManager.Instance.SoundOpenChest();
            }
            else
            {
                DialogueManager.Instance.DisplayDialogue(DialogueString.warningTreasureDlg, 1f);
            }

            if (MainMenu.Instance)
            {
                MainMenu.Instance.DisableAllButton();
            }
        });

        // No saved key means the chest starts ready.
        if (!PlayerPrefs.HasKey("LastChestOpen"))
        {
            chestReady = true;
            AnimationWaitOpen();
        }
        else
        {
            // ulong.Parse throws if the stored string is not a number.
            lastChestOpen = ulong.Parse(PlayerPrefs.GetString("LastChestOpen"));
        }

        if (!IsChestReady()) /* Have not open yet */
        {
            chestReady = false;
            // Shows the time left and the open-now price at once, before the first timer tick.
            UpdateRemaining();
            return;
        }
        else
        {
            AnimationWaitOpen();
        }
    }

    void Update()
    {
        if (!chestReady)
        {
            m_ChestTimer.text = strRemain;

            if (IsChestReady()) /* Is time ready for open chest */
            {
                AnimationWaitOpen();
                chestReady = true; /* Quit loop */
            }
        }
    }

    void UpdateRemaining()
    {
        if (!chestReady)
        {
            // Ticks are 100 ns units, so dividing by TicksPerMillisecond gives elapsed ms; the
            // float result goes negative once the wait is over.
            ulong diff = (ulong)DateTime.Now.Ticks - lastChestOpen;
            ulong elapsedMs = diff / TimeSpan.TicksPerMillisecond;

            float secondsLeft = (msToWait - elapsedMs) / 1000.0f;
            secondsWait = secondsLeft;

            string r = string.Empty;
            // Example: 3725.4 s left gives "1h ", leaves 125.4 s, then 125 / 60 adds "02m " for
            // "1h 02m "; leftover seconds are dropped.
            r += ((int)secondsLeft / 3600).ToString() + "h ";
            secondsLeft -= ((int)secondsLeft / 3600) * 3600;

            r += ((int)secondsLeft / 60).ToString("00") + "m ";
            strRemain = r;
        }
    }

    public void ChestClick()
    {
        lastChestOpen = (ulong)DateTime.Now.Ticks;
        // Saved as a string because PlayerPrefs has no 64-bit integer setter; the countdown thus
        // survives restarts.
        PlayerPrefs.SetString("LastChestOpen", DateTime.Now.Ticks.ToString());

        checkOpenNow = false;
        chestReady = false; /* Count down again */
        UpdateRemaining();
    }

    public void OpenNow()
    {
        // Only the saved key moves back 72000000000 ticks; lastChestOpen is unchanged, so this
        // counts once Start reads the key again.
        PlayerPrefs.SetString("LastChestOpen", (DateTime.Now.Ticks - 72000000000).ToString());
    }

    public void AnimationWaitOpen()
    {
        m_ChestTimer.text = string.Empty;
        StartCoroutine(TreasureAnimation(true));
        m_EffectTreasureClose.SetActive(true);
        AnimationEffect(m_EffectTreasureClose);
    }

    public bool IsChestReady()
    {
        ulong diff = (ulong)DateTime.Now.Ticks - lastChestOpen;
        ulong elapsedMs = diff / TimeSpan.TicksPerMillisecond;

        float secondsLeft = (msToWait - elapsedMs) / 1000.0f;

        if (secondsLeft < 0 || checkOpenNow)
            return true;

        return false;
    }

    private void ChangeTreasureImage(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void DisplayTreasureOpen()
    {
        // With false, TreasureAnimation calls StopAllCoroutines at once, ending the wobble loop
        // and any other coroutine here, so the reward coroutine must be started after it.
        StartCoroutine(TreasureAnimation(false));
        ChangeTreasureImage(m_TreasureImage, m_TreasureSprite[1]);

        m_EffectTreasureOpen.SetActive(true);
        m_EffectTreasureClose.SetActive(false);
        DialogueManager.Instance.DisplayDialogue(DialogueString.treasureDlg, 1f);
        StartCoroutine(ShowRewardTreasure(1f));
    }

    public void DisplayTreasureClose()
    {
        ChangeTreasureImage(m_TreasureImage, m_TreasureSprite[0]);
        m_EffectTreasureOpen.SetActive(false);
    }

    public void AnimationEffect(GameObject effect)
    {
        // Spins a full turn every 3 s forever; Incremental loops keep adding 360 degrees instead
        // of snapping back.
        effect.transform.DORotate(new Vector3(0f, 0f, 360f), 3f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }

    public IEnumerator TreasureAnimation(bool status)
    {
        if (status)
        {
            // Tilts to 2.5, then -5, then 2.5 degrees, 0.5 s each; the coroutine restarts itself
            // every second until a call with false stops all coroutines.
            m_TreasureImage.transform.DORotate(new Vector3(0f, 0f, 2.5f), 0.5f).SetEase(easeStyle).OnComplete(() =>
            {
                m_TreasureImage.transform.DORotate(new Vector3(0f, 0f, -5f), 0.5f).SetEase(easeStyle).OnComplete(() =>
                {
                    m_TreasureImage.transform.DORotate(new Vector3(0f, 0f, 2.5f), 0.5f).SetEase(easeStyle);
                });
            });

            yield return new WaitForSeconds(1f);
            StartCoroutine(TreasureAnimation(true));
        }
        else
        {
            StopAllCoroutines();
        }
    }

    public IEnumerator ShowTimeRemaining()
    {
        yield return new WaitForEndOfFrame();
        timer = new System.Timers.Timer();
        // One-minute interval, so the label changes in minute steps; UpdateRemaining also runs
        // once right away.
        timer.Interval = 1 * 60 * 1000;
        // Elapsed is raised on a thread-pool thread, which is why it only updates strRemain and
        // Update writes the Text.
        timer.Elapsed += OnTimerElapsed;
        timer.Start();

        UpdateRemaining();
    }

    void OnTimerElapsed(object sender, EventArgs e)
    {
        UpdateRemaining();
    }

    void OnDisable()
    {
        // Pairs with OnEnable, which creates a new timer on every enable.
        Stop();
    }

    void OnEnable()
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

    IEnumerator ShowRewardTreasure(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Treasure.Instance.ShowRewardList();
    }
}
