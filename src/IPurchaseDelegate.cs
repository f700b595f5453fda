using UnityEngine.Purchasing;

/// <summary>
/// Interface through which to communicate Store status reponses to controllers.
/// </summary>
public interface IPurchaseDelegate
{
    /// <summary>
    /// Invoked after successful initialization.
    /// </summary>
    void OnInitializeSuccess();

    /// <summary>
    /// Invoked after a failure to initialize.
    /// </summary>
    ///
    /// <param name="reason">The reason the initialization failed.</param>
    void OnInitializeFailure(InitializationFailureReason reason);

    /// <summary>
    /// Invoked upon completion of a product purchase.
    /// </summary>
    ///
    /// <param name="productId">The platform id of the product that has been
    ///  purchased.</param>
    void OnPurchaseComplete(string productId);

    /// <summary>
    /// Invoked in the event of a purchase failure.
    /// </summary>
    ///
    /// <param name="productId">The platform id of the product for which a
    ///  purchase has failed.</param>
    /// <param name="reason">The reason the purchase failed.</param>
    void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}
