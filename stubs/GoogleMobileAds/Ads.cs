// Stand-in for the ad SDK's banner size, ad request and platform banner client. It serves no ads: the
// client keeps whether its banner was created, loaded and shown, and prints when it shows or hides.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
	}
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	public class BannerClient : IGoogleMobileAdsBannerClient
	{
		/// <summary>
		/// The banner last created, for the host that draws the screen.
		/// </summary>
		public static BannerClient current;
		public bool isCreated;
		public bool isLoaded;
		public bool isShown;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
			isCreated = true;
			current = this;
		}

		public void LoadAd(AdRequest request) { isLoaded = isCreated; }

		public void ShowBannerView() {
			isShown = isCreated;
			Console.WriteLine("Banner shown");
		}

		public void HideBannerView() {
			isShown = false;
			Console.WriteLine("Banner hidden");
		}

		public void DestroyBannerView() { isCreated = isLoaded = isShown = false; }
	}
}
