/*
 * Holds one interstitial at a time: the load event sets the ready flag, and ShowInterstitial shows
 * the ad only while the flag is set, clearing it first so one load is shown once, and each new
 * request replaces the interstitial field.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdvertisementManager : Singleton<AdvertisementManager>
{
	[HideInInspector]
	public InterstitialAd interstitial;
	[HideInInspector]
	public bool interstitialLoadedAdmob;

	void Start()
	{
		RequestInterstitial();
	}

	//cere o reclama interstitiala; cand este inchisa se cere urmatoarea
	private void RequestInterstitial()
	{
		interstitial = new InterstitialAd();
		interstitial.OnAdLoaded += (sender, e) => interstitialLoadedAdmob = true;
		interstitial.OnAdClosed += (sender, e) => RequestInterstitial();
		interstitial.LoadAd();
	}

	public void ShowInterstitial()
	{
		if(interstitialLoadedAdmob)
		{
			interstitialLoadedAdmob = false;
			interstitial.Show();
		}
	}
}
