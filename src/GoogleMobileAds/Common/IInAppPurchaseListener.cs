using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
    /// <summary>
    /// Interface for listening to IAP events.
    /// </summary>
    internal interface IInAppPurchaseListener {

        /// <summary>
        /// Sent when a user clicks on an in app purchase ad.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the specified sku is valid.
        /// </summary>
        /// <param name="sku">SKU.</param>
        bool FireIsValidPurchase(string sku);
    }
}
