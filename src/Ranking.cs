/*
 * Leaderboard screen. On start it builds ten rows ranked 1 to 10 from a row prefab, and UpdateRank
 * later rewrites the row whose rank matches. The back button returns through UIsManager, and each
 * enable waits one second before calling ShowLeaderboardManual on KG_GS. Showing and hiding
 * animate rectTran through UIsManager, and the object is deactivated when the hide animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Ranking : MonoBehaviour {
    public static Ranking instance;
    public Button backBtton;
    public Transform m_Contents;
    public GameObject rankPre;
    public RankInfo rankInfoPre;
    public List<RankInfo> rankList;

    public RectTransform rectTran;
    public int direction;

    public static Ranking Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Ranking>();
            }

            return instance;
        }
    }
    public void PlayAnimation()
    {
         UIsManager.Instance.PlayAnimationRank(rectTran);
    }

    public void StopAnimation()
    {
        UIsManager.Instance.StopAnimationRank(rectTran, direction, () =>
        {
            gameObject.SetActive(false);
        });
    }

    public ConvertLanguage[] m_Texts;
    // Use this for initialization
    void Start () {
        // The instance is assigned here as well, so the lazy scene lookup is not needed once
        // started.
        instance = this;
        rankList = new List<RankInfo>();
        backBtton.onClick.AddListener(() =>
        {
            UIsManager.Instance.Back();
            SoundManager.Instance.SoundButtonBack();
        });
        CreateRankList();
    }

    public void UpdateRank(int rank, string userName, long score)
    {
        // A rank outside 1 to 10 matches no row and is ignored.
        RankInfo rankInfoUpdate = rankList.Find(x => x.uRank == rank);
        if(rankInfoUpdate!=null)
        {
            rankInfoUpdate.UpdateInfo(rank, userName, score);
        }
    }

    public void CreateRankList()
    {
        // Each new row is added to rankList, so UpdateRank finds it by rank and the ten rows are
        // made once.
        if (rankList.Count < 10)
        {
            for (int i = 0; i < 10; i++)
            {
                // The template component rankInfoPre is cleared and refilled for each row, and its
                // filled result is sent to the new row's NewInfo handler through SendMessage.
                rankInfoPre.Clear();
                RankInfo ri = rankInfoPre.UpdateInfo(i + 1, string.Empty, 0);
                GameObject rankDetail = Instantiate(rankPre, m_Contents);
                rankDetail.SendMessage("NewInfo", ri);
                rankList.Add(rankDetail.GetComponent<RankInfo>());
            }           
        }
    }

    public void CheckAndUpdateLanguage()
    {
        UIsManager.Instance.CheckAndUpdateLanguage(m_Texts);
    }

    private void OnEnable()
    {
        if (UIsManager.Instance == null)
            return;
        if (m_Texts == null || m_Texts.Length == 0)
        {
            m_Texts = GetComponentsInChildren<ConvertLanguage>();
        }
        StartCoroutine(LoadLeaderboard());
    }

    IEnumerator LoadLeaderboard()
    {
        yield return new WaitForSeconds(1f);
        KG_GS.Instance.ShowLeaderboardManual();
    }
}
