using System;
using System.Collections;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class TimeRemaining : MonoBehaviour
{
    public static TimeRemaining m_Instance;

    public Text m_Remaining;

    private float timeCountDown = 1f;

    public TimeSpan dateTime;

    private Timer t;

    private TimeSpan ts;

    public static TimeRemaining Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<TimeRemaining>();
            }

            return m_Instance;
        }
    }

    public void UpdateTimeRemaining(string texts)
    {
        m_Remaining.text = texts;
    }

    private void Start()
    {
        m_Instance = this;
        UpdateTimeRemaining("Wait for checking");
        StartCoroutine(ShowTimeRemaining());
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
        Stop();
    }

    /// <summary>
    /// Waits for the save data before reading the reset time; the countdown is the stored time of
    /// day minus the current time of day.
    /// </summary>
    public IEnumerator ShowTimeRemaining()
    {
        yield return new WaitUntil(() => SavedGames.instance != null);

        dateTime = GetDateTime();
        t = new Timer();
        // timeCountDown is in seconds, so 1 gives a 1000 ms tick.
        t.Interval = timeCountDown * 1000;
        t.Elapsed += t_Tick;
        // Computed once here so the label has a value before the first tick.
        ts = dateTime.Subtract(DateTime.Now.TimeOfDay);

        UpdateTimeRemaining($"{ts.Hours}h : {ts.Minutes}m");
        t.Start();

        StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// Redraws every 60 seconds (timeCountDown * 60) from ts; minutes are the finest unit shown, so
    /// a faster refresh would add nothing.
    /// </summary>
    private IEnumerator UpdateInfo()
    {
        yield return new WaitForSeconds(timeCountDown * 60);
        UpdateTimeRemaining($"{ts.Hours}h : {ts.Minutes}m");
        StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// Runs on a timer thread, so it only recomputes ts and never touches the Text.
    /// </summary>
    private void t_Tick(object sender, EventArgs e)
    {
        ts = dateTime.Subtract(DateTime.Now.TimeOfDay);
    }

    private TimeSpan GetDateTime()
    {
        return SavedGames.Instance.profile.timer.ToDateTime();
    }

    /// <summary>
    /// Also called from OnDisable so the timer does not keep ticking after the object is off.
    /// </summary>
    public void Stop()
    {
        if (t != null)
        {
            t.Stop();
            t.Dispose();
        }
    }
}
