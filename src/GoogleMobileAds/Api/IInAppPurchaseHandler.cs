namespace GoogleMobileAds.Api {
    public interface IInAppPurchaseHandler {

        /// <summary>
        /// This method will be called by the AdLoader when the in-app purchase has been completed and the ad should be closed.
        /// </summary>
        /// <param name="result">IInAppPurchaseResult.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        /// <summary>
        /// The AdLoader calls this to ask whether a product sku may be bought.
        /// </summary>
        bool IsValidPurchase(string sku);
        /// <summary>
        /// Key used to verify Android purchases, passed on through SetInAppPurchaseParams.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
