using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Ads: a banner, an interstitial (every third game) and a rewarded video whose reward is what the flags on Game ask
/// for. Persistent; the copy built when the menu scene loads again destroys itself.
/// </summary>
public class KG_Admob : MonoBehaviour
{
    public static KG_Admob instance;
    public static KG_Admob Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<KG_Admob>();
            }
            return instance;
        }
    }

    public string bannerId;
    public string interstitialId;
    public string rewardedVideoId;

    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (instance != this)
        {
            return;
        }
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestBanner();
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    void RequestBanner()
    {
        bannerView = new BannerView(bannerId, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedVideoId);
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    /// <summary>
    /// The reward goes to whichever flag on Game the caller set.
    /// </summary>
    public void ShowVideoReward()
    {
        if (rewardBasedVideo == null)
        {
            return;
        }
        if (!rewardBasedVideo.IsLoaded())
        {
            RequestRewardBasedVideo();
        }
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    /// <summary>
    /// The gift box's video: no flag is set, so it rewards nothing by itself.
    /// </summary>
    public void ViewAds()
    {
        ShowVideoReward();
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Each flag is cleared once used: a revival closes the continue dialogue and brings the player back; the
    /// game-over dialogue doubles its gold.
    /// </summary>
    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (Game.Instance == null)
        {
            return;
        }
        if (Game.Instance.viewVideoRevival)
        {
            Game.Instance.viewVideoRevival = false;
            DialogueManager.Instance.DisplayDialogue(DialogueString.continuePlay, 0);
            Game.Instance.Revival();
        }
        else if (Game.Instance.viewVideoX2Gold)
        {
            Game.Instance.viewVideoX2Gold = false;
            DialogGameOver.Instance.DoubleGold();
        }
    }
}
