// Stand-in for the Google Mobile Ads plugin (ad service): ads load at once; a banner shows and hides; an interstitial
// shows and closes; a rewarded video shows, reports its reward and closes. Interstitials and videos count what they
// showed, so a test can see it, and print a line when they show. Not Google's code; written for this project.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// A loaded banner shows at its position until hidden; nothing is drawn here, so both are no-ops.
    /// </summary>
    public class BannerView
    {
        /// <summary>
        /// position is the game's own GoogleMobileAds.Api.AdPosition (defined in the game's code).
        /// </summary>
        public BannerView(string adUnitId, Enum position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Hide()
        {
        }
    }

    public class InterstitialAd
    {
        /// <summary>The stand-in's own: how many interstitials were shown since the world was reset.</summary>
        public static int ShownCount;

        static InterstitialAd()
        {
            EngineHost.OnReset += () => ShownCount = 0;
        }

        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Shows the loaded ad, which the player closes at once; an ad shows once, then needs loading again.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            ShownCount++;
            Debug.Log("Ad: interstitial shown and closed");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }

    public class RewardBasedVideoAd
    {
        /// <summary>The stand-in's own: how many rewarded videos were shown since the world was reset.</summary>
        public static int ShownCount;

        static RewardBasedVideoAd instance;

        static RewardBasedVideoAd()
        {
            // A fresh world drops the old listeners with the old ad.
            EngineHost.OnReset += () =>
            {
                instance = null;
                ShownCount = 0;
            };
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        bool loaded;

        RewardBasedVideoAd()
        {
        }

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays the loaded video to the end: the reward, then the close; a video shows once, then needs loading again.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            ShownCount++;
            Debug.Log("Ad: rewarded video played to the end");
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward());
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
