using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Parameterless callback used for ad events.
/// </summary>
public delegate void AdmobDelegate();

/// <summary>
/// The bottom banner: created and loaded when the scene starts with the menu up, shown with the menu
/// and hidden in the game.
/// </summary>
public class Admob : MonoBehaviour {

    IGoogleMobileAdsBannerClient bannerView;

    void Start() {
        if (Menu.isShow == true) {
            bannerView = new BannerClient();
            bannerView.CreateBannerView(Config.ID_BANNER, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest());
            bannerView.ShowBannerView();
        }
    }

    public void showBannerView() {
        if (bannerView != null) {
            bannerView.ShowBannerView();
        }
    }

    public void hideBannerView() {
        if (bannerView != null) {
            bannerView.HideBannerView();
        }
    }

}
