// Stand-in for the Google Mobile Ads plug-in: a banner whose client prints its state.
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
		private AdSize() {}
	}

	public class AdRequest {
		public List<string> TestDevices = new List<string>();

		public class Builder {
			readonly AdRequest request = new AdRequest();
			public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView {
		readonly IGoogleMobileAdsBannerClient client = new ConsoleBannerClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
	}
}

namespace GoogleMobileAds.Common {

	internal class ConsoleBannerClient : IGoogleMobileAdsBannerClient {
		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {}
		/// <summary>
		/// Nothing is fetched: this stub prints at once, unlike the real plug-in, which requests an
		/// ad over the network and reports the result later through events.
		/// </summary>
		public void LoadAd(AdRequest request) {
			System.Console.WriteLine(request.TestDevices.Count > 0 ? "banner loaded test" : "banner loaded");
		}
		public void ShowBannerView() { System.Console.WriteLine("banner shown"); }
		public void HideBannerView() { System.Console.WriteLine("banner hidden"); }
		public void DestroyBannerView() { System.Console.WriteLine("banner destroyed"); }
	}
}
