// Stand-in for the Google Mobile Ads plug-in, a plain interstitial with no network: it loads at once, Show() only
// logs, and OnAdClosed comes when the host calls Close(), as when the player closes the ad.
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
		bool shown;

		public void LoadAd() { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
		public void Show() { shown = true; UnityEngine.Debug.Log("ad: interstitial shown"); }

		public void Close()
		{
			if (!shown) return;
			shown = false;
			UnityEngine.Debug.Log("ad: closed");
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}
