// Stand-in for the Google Mobile Ads plugin (ad service): ads load at once; a banner shows and hides; an interstitial
// shows and closes; a rewarded video shows, reports its reward and closes. Each counts what it showed, so a test can
// see it. Not Google's code; written for this project.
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
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>
    /// A loaded banner shows at its position until hidden.
    /// </summary>
    public class BannerView
    {
        /// <summary>The stand-in's own: how many times a banner was shown since the world was reset.</summary>
        public static int ShownCount;

        static BannerView()
        {
            EngineHost.OnReset += () => ShownCount = 0;
        }

        bool showing;

        /// <summary>
        /// position is the game's own GoogleMobileAds.Api.AdPosition (defined in the game's code).
        /// </summary>
        public BannerView(string adUnitId, Enum position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Show();
        }

        public void Show()
        {
            if (!showing)
            {
                showing = true;
                ShownCount++;
            }
        }

        public void Hide()
        {
            showing = false;
        }

        public void Destroy()
        {
            showing = false;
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
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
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
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
