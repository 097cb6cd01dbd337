/*
 * Drives one mission row through three display states: not complete (reward shown, button
 * disabled), ready (button enabled) and received (reward hidden, received text shown).
 * CheckMission picks the state from a completion flag and the profile's saved received value.
 * Clicking the enabled button records the mission as received, pays the reward through Quest and
 * switches the row to the received state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission : MonoBehaviour
{
    public ItemType type;
    public int reward;
    public Button rewardButton;
    public GameObject rewardQuest;
    public GameObject textRecieve;
    public string id;

    public ConvertLanguage[] m_Texts;
    
    private void Start()
    {
        rewardButton.onClick.AddListener(() =>
        {
            GetReward();
            SoundManager.Instance.SoundClickButton();
        });
    }

    public void GetReward()
    {
        SavedGames.Instance.profile.MissionReceived(id);
        Quest.Instance.SendReward(type, reward);
        SetToReceived();
    }

    public void Unlock()
    {
        ReadyToReceive();
    }

    public void HideMission()
    {
        NotComplete();
    }

    public void CheckMission(bool completed)
    {
        if (completed)
        {
            MissionData mission = SavedGames.Instance.profile.GetMissionData(id);
            if (mission != null)
            {
                // Only received == 1 counts as claimed; any other value, or no saved entry, leaves
                // the reward claimable.
                if (mission.received == 1)
                {
                    SetToReceived();
                }
                else
                {
                    ReadyToReceive();
                }
            }else
                ReadyToReceive();
        }
        else
        {
            NotComplete();
        }
    }
    public void NotComplete()
    {
        rewardQuest.SetActive(true);
        textRecieve.SetActive(false);
        rewardButton.interactable = false;
    }

    private void ReadyToReceive()
    {
        rewardQuest.SetActive(true);
        textRecieve.SetActive(false);
        rewardButton.interactable = true;
    }

    public void SetToReceived()
    {
        rewardQuest.SetActive(false);
        textRecieve.SetActive(true);
        rewardButton.interactable = false;
    }

    private void OnEnable()
    {
        if (UIsManager.Instance == null)
        {
            return;
        }
        // Fills the cached ConvertLanguage list from the children once, when none were assigned.
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        // Every enable starts the row in the disabled state until CheckMission or Quest updates
        // it.
        NotComplete();
    }

}
