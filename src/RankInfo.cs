using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ranking row: the rank, the player's name and the score.
/// </summary>
public class RankInfo : MonoBehaviour
{
    public Text txtRank;
    public Text txtName;
    public Text txtScore;

    public int uRank;
    public string userName;
    public long score;

    public void Clear()
    {
        UpdateInfo(0, string.Empty, 0);
    }

    /// <summary>
    /// Returns the row itself, so Ranking can hand it on to a new row.
    /// </summary>
    public RankInfo UpdateInfo(int rank, string _userName, long _score)
    {
        uRank = rank;
        userName = _userName;
        score = _score;
        txtRank.text = uRank.ToString();
        txtName.text = userName;
        txtScore.text = score.ToString();
        return this;
    }

    /// <summary>
    /// Reached by SendMessage from Ranking.CreateRankList: a new row takes the given row's data.
    /// </summary>
    public void NewInfo(RankInfo info)
    {
        UpdateInfo(info.uRank, info.userName, info.score);
    }
}
