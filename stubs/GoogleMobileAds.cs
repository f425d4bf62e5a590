// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), beside the project's own
// AdFailedToLoadEventArgs: only the members that AdsManager calls. No network: an ad loads when
// asked (a load never fails), showing one logs it, and a rewarded video pays its reward when shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    /// <summary>A banner shows once loaded, until destroyed.</summary>
    public class BannerView
    {
        private readonly AdPosition position;

        public BannerView(AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("AdMob: banner shown at " + position);
        }

        public void Destroy()
        {
            Debug.Log("AdMob: banner removed");
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Debug.Log("AdMob: interstitial shown");
        }
    }

    public class RewardedAd
    {
        private bool loaded;

        public event EventHandler<EventArgs> OnUserEarnedReward;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("AdMob: rewarded video shown");
            if (OnUserEarnedReward != null)
                OnUserEarnedReward(this, EventArgs.Empty);
        }
    }
}
