using System;
using GoogleMobileAds.Api;
using StartApp;
using UnityEngine;

/// <summary>
/// Banners, interstitials and the rewarded video through the network that adsType names. It is
/// never placed in a scene: Singleton makes it, and Awake starts that network.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
	public AdsType adsType;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	private RewardedAd rewardedAd;
	private Action rewardCallback;

	void Awake ()
	{
		InitApp (adsType);
	}

	public void InitApp (AdsType type)
	{
		adsType = type;
		if (adsType == AdsType.ADMOB)
		{
			interstitial = new InterstitialAd ();
			interstitial.LoadAd (new AdRequest ());
			rewardedAd = new RewardedAd ();
			rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
			rewardedAd.LoadAd (new AdRequest ());
		}
		else
		{
			StartAppWrapper.init ();
			StartAppWrapper.loadAd ();
		}
	}

	public void ShowBanner ()
	{
		if (adsType == AdsType.ADMOB)
		{
			if (bannerView == null)
			{
				bannerView = new BannerView (AdPosition.Bottom);
				bannerView.LoadAd (new AdRequest ());
			}
		}
		else
		{
			StartAppWrapper.addBanner ();
		}
	}

	public void DeleteBanner ()
	{
		if (adsType == AdsType.ADMOB)
		{
			if (bannerView != null)
			{
				bannerView.Destroy ();
				bannerView = null;
			}
		}
		else
		{
			StartAppWrapper.removeBanner ();
		}
	}

	public void ShowInterstitial ()
	{
		if (adsType == AdsType.ADMOB)
		{
			if (interstitial.IsLoaded ())
			{
				interstitial.Show ();
				interstitial.LoadAd (new AdRequest ());
			}
		}
		else
		{
			StartAppWrapper.showAd ();
			StartAppWrapper.loadAd ();
		}
	}

	/// <summary>
	/// Rewarded videos come from AdMob only.
	/// </summary>
	public bool VideoRewardIsReady ()
	{
		return rewardedAd != null && rewardedAd.IsLoaded ();
	}

	/// <summary>
	/// The callback runs once, when the video pays its reward.
	/// </summary>
	public void ShowVideoReward (Action callback)
	{
		rewardCallback = callback;
		rewardedAd.Show ();
	}

	private void HandleUserEarnedReward (object sender, EventArgs args)
	{
		Action callback = rewardCallback;
		rewardCallback = null;
		rewardedAd.LoadAd (new AdRequest ());
		if (callback != null)
		{
			callback ();
		}
	}
}

public enum AdsType
{
	ADMOB,
	START_APP
}
