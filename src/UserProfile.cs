/*
 * A serializable player record of currencies, cosmetics, counters, owned items and missions,
 * stored as one JSON string. Each mutating method rewrites the whole object into PlayerPrefs under
 * the profile key through Save, and SavedGames copies the same JSON to the cloud. Currency changes
 * refresh the top bar before saving. Counter changes run achievement checks, which report an id
 * through KG_GS.Instance only when missions holds no entry with that id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class UserProfile
{
    public string user_Name;
    public int user_Gold;
    public int user_Diamond;

    public int sound;
    public string surfID;
    public string scarfID;
    public string headItemID;
    public int gender;
    public int gamePlayed;
    public int highestPoint;
    public int surfBought;
    public Language.Country country;
    public List<string> itemsInBag;
    public TimeSystem timer;
    public List<MissionData> missions;
    #region Serial
    /// <summary>
    /// Builds an empty object and, unlike the other constructor, does not write to PlayerPrefs.
    /// </summary>
    public UserProfile() { }

    /// <summary>
    /// Building a profile this way ends in Save, so it overwrites any stored profile. GuestUser and
    /// GetJsonFromMemory both rely on this.
    /// </summary>
    public UserProfile(string uName, int golds, int diamonds)
    {
        user_Name = uName;
        user_Gold = golds;
        user_Diamond = diamonds;
        country = Language.Country.England;
        sound = 1;
        gender = 1;
        surfBought = 0;
        highestPoint = 0;
        gamePlayed = 0;
        itemsInBag = new List<string>();
        // The default surf goes straight into the list, not through AddItem, so it never counts
        // toward surfBought.
        itemsInBag.Add("surf_default");
        surfID = "surf_default";
        scarfID = string.Empty;
        headItemID = string.Empty;
        missions = new List<MissionData>();
        timer = new TimeSystem();
        timer.FirstTimes();
        Save();
    }
    public void UpdateDisplayProfile()
    {
        TopBar.Instance.Init(user_Gold.ToString(),user_Diamond.ToString());
    }
    /// <summary>
    /// Only Diamond and Gold are checked; every other type, Money included, returns true. For
    /// example, 100 diamonds against a price of 100 passes, because the test is strictly less than.
    /// </summary>
    public bool CheckPriceToBuy(ItemType buyType, int price)
    {
        switch (buyType)
        {
            case ItemType.Diamond:
                if (user_Diamond < price)
                    return false;
                break;
            case ItemType.Gold:
                if (user_Gold < price)
                    return false;
                break;
            default:
                break;
        }
        return true;
    }



    public void GetReward(ItemType receiveType, int reward)
    {
        switch (receiveType)
        {
            case ItemType.Diamond:
                user_Diamond += reward;
                break;
            case ItemType.Gold:
                user_Gold += reward;
                break;
            default:
                break;
        }
        TopBarUpdateInformation();
        Save();
    }

    void TopBarUpdateInformation ()
    {
        TopBar.Instance.UpdateInformation();
    }


    /// <summary>
    /// The balance is not checked here, so a price above it leaves a negative count, and
    /// CheckPriceToBuy is the separate check. For example, paying 300 of 1000 gold for 5 diamonds
    /// leaves 700 gold and adds 5 diamonds.
    /// </summary>
    public void ProcessBuy(ItemType buyType, ItemType receiveType, int price, int value, string itemID = "")
    {
        switch (buyType)
        {
            case ItemType.Diamond:
                user_Diamond -= price;                            
                break;
            case ItemType.Gold:
                user_Gold -= price;
                break;
            case ItemType.Money:
                // A Money purchase deducts nothing and only logs, while the receive side is still
                // credited below.
                Debug.Log("Buy In-App");

                break;
            default:
                break;
        }

        switch (receiveType)
        {
            case ItemType.Diamond:
                user_Diamond += value;
                break;
            case ItemType.Gold:
                user_Gold += value;
                break;
            default:
                break;
        }
        TopBarUpdateInformation();
        Save();
    }


    public void UpdateSound(int status)
    {
        sound = status;
        // AudioListener.volume runs from 0 to 1, so 1 plays at full volume and 0 mutes.
        AudioListener.volume = sound;
        Save();
    }

    public string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }

    public static UserProfile CreateFromJson(string jsons)
    {
        return JsonUtility.FromJson<UserProfile>(jsons);
    }

    public void Save()
    {
        PlayerPrefs.SetString(JsonID.profileID, SaveToString());
    }

    public static string GetJsonFromMemory()
    {
        // The default profile's constructor has already saved it, so the key exists after the
        // first call.
        if (!PlayerPrefs.HasKey(JsonID.profileID))
        {
            UserProfile newUser = new UserProfile("Penguin", 1000, 100);
            return newUser.SaveToString();
        }
        return PlayerPrefs.GetString(JsonID.profileID);       
    }

    public static UserProfile GuestUser()
    {
        return new UserProfile("Penguin", 1000, 100);

    }

    public void SetLanguage(Language.Country newCountry)
    {
        country = newCountry;
        Save();
    }

    public void UpdateHighestPoint(int point)
    {
        // Only a higher score is stored, yet the milestone checks run on every call.
        if(point> highestPoint)
        {
            highestPoint = point;
            Save();
        }
        CheckHighestPoint();
    }

    public void UpdateGamePlayed()
    {
        gamePlayed++;
        Save();
        CheckGamePlayed();
    }

    public void UpdateScarf(string id)
    {
        scarfID = id;
        Save();
    }

    public void UpdateHead(string id)
    {
        headItemID = id;
        Save();
    }

    public void UpdateSurf(string id)
    {
        surfID = id;
        Save();
    }

    public void UpdateDiamond(int diamonds)
    {
        // Adds rather than sets, so a negative amount subtracts.
        user_Diamond += diamonds;
        Save();
    }

    public void UpdateGender(int index)
    {
        gender = index;
        Save();
    }

    public void UpdateUserName(string uName)
    {
        user_Name = uName;
        Save();
    }

    public void AddItem(string id, bool addmany = false)
    {
        // Duplicate ids are ignored. Each id needs at least four characters, because
        // Substring(0,4) throws on shorter ones.
        if (itemsInBag.Find(x => x == id) == null)
        {
            itemsInBag.Add(id);
            if (id.Substring(0,4)=="surf")
            {
                surfBought++;
                CheckReachSurf();
            }
            // With addmany set, the save is skipped so that a caller adding several items can call
            // Save once at the end.
            if(!addmany)
            Save();
        }
    }


    /// <summary>
    /// Clears the scarf and head item but keeps the chosen surf.
    /// </summary>
    public void ResetPhuKien()
    {
        scarfID = string.Empty;
        headItemID = string.Empty;
        Save();
    }

    public void CompleteBuyInApp()
    {
        if (missions.Find(x => x.id == "ACHIEVEMENT_ID_BUY_IN_APP") == null)
        {
            KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_BUY_IN_APP");
        }
    }

    void CheckReachSurf()
    {
        // Equality means each surf milestone fires only on the purchase that lands on exactly 2 or
        // 5.
        if (surfBought == 2)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_BUY_SURF_2") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_BUY_SURF_2");
            }
        }
        if (surfBought == 5)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_BUY_SURF_5") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_BUY_SURF_5");
            }
        }
    }

    void CheckGamePlayed()
    {
        if (gamePlayed == 3)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_MATCH_3") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_MATCH_3");
            }
        }
        if (gamePlayed == 10)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_MATCH_10") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_MATCH_10");
            }
        }
        if (gamePlayed == 50)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_MATCH_50") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_MATCH_50");
            }
        }

        // Runs on games 3, 6, 9 and so on, so game 3 triggers both the achievement check and an
        // interstitial.
        if((gamePlayed % 3) == 0)
        {
            KG_Admob.Instance.ShowInterstitial();
        }

    }

    /// <summary>
    /// A run's points can pass a milestone without landing on it, so each counts once reached.
    /// </summary>
    void CheckHighestPoint()
    {
        if (highestPoint >= 500)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_HIGHEST_POINT_500") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_HIGHEST_POINT_500");
            }
        }
        // A single 1200-point score passes both milestones in the same call.
        if (highestPoint >= 1000)
        {
            if (missions.Find(x => x.id == "ACHIEVEMENT_ID_HIGHEST_POINT_1000") == null)
            {
                KG_GS.Instance.CompleteAchievement("ACHIEVEMENT_ID_HIGHEST_POINT_1000");
            }
        }
    }



    /// <summary>
    /// Checks ids of the form surf_{itemType}_{i} over the inclusive range. For example, "red" with
    /// 1 and 3 checks surf_red_1 to surf_red_3, and a start above the end returns 0.
    /// </summary>
    public int CountItemInBag(string itemType, int startCount, int endCount)
    {
        int count = 0;
        for (int i = startCount; i <= endCount; i++)
        {
            if (itemsInBag.Find(x => x == "surf_" + itemType + "_" + i) != null)
            {
                count++;
            }
        }

        return count;
    }

    public void AddNewMission(string id, int received)
    {
        // An id already present is left with its first received value and is not saved again.
        if (missions.Find(x => x.id == id) == null)
        {
            missions.Add(new MissionData(id, received));
            Save();
        }            
    }

    public MissionData GetMissionData(string id)
    {
        // A null or empty list returns null instead of throwing, so callers must handle a missing
        // mission.
        if (missions == null || missions.Count == 0)
            return null;
        return missions.Find(x => x.id == id);
    }

    public void MissionReceived(string id)
    {
        MissionData mission = GetMissionData(id);
        // An unknown id does nothing and triggers no save.
        if (mission!=null)
        {
            mission.OnReceive();
            Save();
        }
    }

    public bool CanGetMission(string id)
    {
        return true;       
    }
    #endregion
}
