/*
 * Decides whether ads show: a player counts as paid once PlayerPrefs holds 1 under the remove-ads
 * product id, otherwise the game is a trial, and a trial shows ads while needToShowAd stays true.
 */
using UnityEngine;

/// <summary>
/// The ad ids come empty and are set by the remote config.
/// </summary>
public static class TrialManager
{
  public static string AdColony_App_ID = string.Empty;
  public static string AdColony_Zone_ID = string.Empty;
  public static string AdColony_Store = string.Empty;
  public static string Chartboost_AppId = string.Empty;
  public static string Chartboost_App_Signature = string.Empty;
  public static string RateUsURL = "market://details?id=" + CurrentBundleVersion.bundleName;
  public static bool needToShowAd = true;

  public static bool IsFullPaid()
  {
    return PlayerPrefs.GetInt(Purchaser.kProductIDRemoveAds, 0) == 1;
  }

  public static bool IsTrial()
  {
    return !IsFullPaid();
  }

  public static bool IsNeedToShowAds()
  {
    return IsTrial() && needToShowAd;
  }
}
