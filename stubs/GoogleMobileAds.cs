// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), calling no network: a load is filled at once
// unless a test sets fill to false, and a shown rewarded video plays out on a later frame of the
// player loop, raising OnAdRewarded and then OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        public static bool fill = true;
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            PlayerLoop.After(0, () =>
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = RewardBasedVideoAd.fill;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
        }
    }
}
