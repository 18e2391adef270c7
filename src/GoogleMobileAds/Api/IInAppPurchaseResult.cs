namespace GoogleMobileAds.Api {
    public interface IInAppPurchaseResult {

        /// <summary>
        /// Notifies the Google Mobile Ad SDK that the in-app purchase has completed processing. Once the SDK receives this notification
        /// it will close the ad.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product Id of the purchase.
        /// </summary>
        string ProductId { get; }
    }
}
