using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the remove-ads product through the store. A purchase that goes through is kept in
/// PlayerPrefs under the product id, where TrialManager reads it.
/// </summary>
public static class Purchaser
{
  public static string kProductIDRemoveAds = "removeads";
  private static bool initialized;
  private static bool initializing;

  /// <summary>
  /// The first call starts the store's initialisation; true once the store has answered.
  /// </summary>
  public static bool isInitialized()
  {
    if (!initializing)
    {
      initializing = true;
      Store.Initialize(() => initialized = true);
    }
    return initialized;
  }

  public static void removeAds()
  {
    if (!isInitialized())
    {
      Debug.Log("Purchaser: store not initialized");
      return;
    }
    Store.Purchase(kProductIDRemoveAds, OnPurchase);
  }

  private static void OnPurchase(string a_productId, bool a_paid)
  {
    if (!a_paid)
    {
      Debug.Log("Purchaser: purchase of " + a_productId + " failed");
      return;
    }
    PlayerPrefs.SetInt(a_productId, 1);
  }
}
