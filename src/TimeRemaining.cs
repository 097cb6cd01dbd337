/*
 * Shows the hours and minutes left until a time of day stored in the profile. A System.Timers
 * timer recomputes remaining every second off the main thread, while a coroutine redraws the text
 * from that value once a minute. Stop disposes the timer when the object is disabled.
 */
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

    private Timer timer;

    private TimeSpan remaining;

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
        // Sets the static instance directly, so the lazy lookup is not needed after Start.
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

    public IEnumerator ShowTimeRemaining()
    {
        yield return new WaitUntil(() => SavedGames.instance != null);

        dateTime = GetStoredTime();
        timer = new Timer();
        // A timeCountDown of 1 second becomes a 1000 ms interval.
        timer.Interval = timeCountDown * 1000;
        timer.Elapsed += OnTimerElapsed;
        // Only times of day are compared: a stored 18:00 at 15:30 gives 2h : 30m, while a stored
        // 10:00 at 11:15 gives a negative span shown as -1h : -15m.
        remaining = dateTime.Subtract(DateTime.Now.TimeOfDay);

        UpdateTimeRemaining($"{remaining.Hours}h : {remaining.Minutes}m");
        timer.Start();

        StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// Redraws every 60 seconds (timeCountDown * 60) from remaining; minutes are the finest unit
    /// shown, so a faster refresh would add nothing.
    /// </summary>
    private IEnumerator UpdateInfo()
    {
        yield return new WaitForSeconds(timeCountDown * 60);
        UpdateTimeRemaining($"{remaining.Hours}h : {remaining.Minutes}m");
        StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// Runs on a timer thread, so it only recomputes remaining and never touches the Text.
    /// </summary>
    private void OnTimerElapsed(object sender, EventArgs e)
    {
        remaining = dateTime.Subtract(DateTime.Now.TimeOfDay);
    }

    private TimeSpan GetStoredTime()
    {
        return SavedGames.Instance.profile.timer.ToTimeSpan();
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
