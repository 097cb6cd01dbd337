/*
 * Runs the quest panel as a lazily found singleton that owns the mission rows, shows the saved
 * mission count against the total, and forwards rewards to the profile. On each enable it waits
 * one second and calls ShowAchievement. UpdateList then matches the returned achievements to
 * missions by id and sets each row's state. StopAnimation deactivates the panel only once the exit
 * animation calls back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Quest : MonoBehaviour
{
    public Button backBtton;
    public List<Mission> listMissions;

    public int countMission;

    public Text txMissionCounter;
    public Text txtTotalMission;

    public RectTransform rectTran;
    public int direction = 0;

    public static Quest m_Instance;

    public ConvertLanguage[] m_Texts;

    public void PlayAnimation()
    {
        UIsManager.Instance.PlayAnimationQuest(rectTran);
    }

    public void StopAnimation()
    {
        UIsManager.Instance.StopAnimationQuest(rectTran, direction, () =>
        {
            gameObject.SetActive(false);
        });
    }

    public static Quest Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // The scene is searched only while nothing is cached; FindObjectOfType skips
                // inactive objects, so a disabled panel is not found here.
                m_Instance = FindObjectOfType<Quest>();
            }

            return m_Instance;
        }
    }

    private void Start()
    {
        backBtton.onClick.AddListener(() =>
        {
            UIsManager.Instance.Back();
            SoundManager.Instance.SoundButtonBack();
        });
        txtTotalMission.text = "/ " + listMissions.Count.ToString();
    }

    public void IncreaseMission()
    {
        // Counts locally, and UpdateMissionCounter later overwrites the same text with the saved
        // mission count.
        countMission++;
        txMissionCounter.text = countMission.ToString();
    }

    public void UpdateMissionCounter()
    {
        try
        {
            // Any exception here, such as a profile not yet loaded, leaves the previous counter
            // text unchanged.
            txMissionCounter.text = SavedGames.Instance.profile.missions.Count.ToString();
        }
        catch (System.Exception)
        {
        }
    }

    public void UnlockMission()
    {
        Quest.Instance.IncreaseMission();
    }

    public void SendReward(ItemType receiveType, int reward)
    {
        SavedGames.Instance.profile.GetReward(receiveType, reward);
    }

    public void UpdateList( IAchievement[] list = null)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Length; i++)
        {
            // Achievements whose id matches no mission in listMissions are ignored.
            Mission foundMission = listMissions.Find(x => x.id == list[i].id);
            if (foundMission != null)
            {
                // Saved data takes precedence over the achievement: received 1 shows the row as
                // claimed, 0 shows it as claimable, and any other value leaves the row as it was.
                // A mission completed but not yet saved is added with received 0, so the next
                // update takes the saved branch.
                MissionData data = SavedGames.Instance.profile.missions.Find(x=>x.id == foundMission.id);
                if (data != null)
                {
                    if (data.received == 1)
                    {
                        foundMission.SetToReceived();
                    }else if (data.received == 0)
                    {
                        foundMission.Unlock();
                    }
                }
                else if (list[i].completed)
                {
                    SavedGames.Instance.profile.AddNewMission(list[i].id, 0);
                    foundMission.Unlock();
                }
                else
                {
                    foundMission.NotComplete();
                }
            }
        }
        UpdateMissionCounter();
    }

    public void CheckAndUpdateLanguage()
    {
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }

    private void OnEnable()
    {
        if (UIsManager.Instance == null)
        {
            return;
        }
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        StartCoroutine(LoadAchievement());
    }

    private IEnumerator LoadAchievement()
    {
        yield return new WaitForSeconds(1f);
        KG_GS.Instance.ShowAchievement();
    }
}
