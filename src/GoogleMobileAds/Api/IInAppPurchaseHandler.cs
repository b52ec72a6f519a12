/*
 * Callbacks that validate SKUs, receive finished purchases and supply an Android key.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}
