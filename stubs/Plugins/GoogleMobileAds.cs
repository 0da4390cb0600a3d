// Stand-in for the Google Mobile Ads plug-in (no ad service here): the types GameController
// declares.
namespace GoogleMobileAds.Api
{
	public class BannerView { }

	public class InterstitialAd { }
}
