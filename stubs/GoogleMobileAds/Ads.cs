// Stand-in for the ad SDK (GoogleMobileAds.Api): no ad service is reached; an interstitial is
// loaded at once, and showing it prints that it is shown.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>No ad is served, so a request carries nothing, test devices included.</summary>
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;

			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) => loaded = true;

		public bool IsLoaded() => loaded;

		public void Show() => Console.WriteLine("interstitial ad shown (" + adUnitId + ")");
	}
}
