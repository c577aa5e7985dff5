// Stand-ins for the services the game calls: Unity Ads, AdColony, Flurry, Google Play's expansion files, the app store, Social sign-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
  public enum ShowResult { Failed, Skipped, Finished }

  public class ShowOptions
  {
    public Action<ShowResult> resultCallback;
  }

  /// <summary>An ad is always ready, and the player watches it to its end on the next frame.</summary>
  public static class Advertisement
  {
    public static bool IsReady() { return true; }
    public static void Show(ShowOptions options) { Engine.Post(() => options.resultCallback?.Invoke(ShowResult.Finished)); }
  }
}

namespace UnityEngine.Purchasing
{
  /// <summary>The app store: answers the initialisation on the next frame and every purchase unpaid, unless a test marked the product paid.</summary>
  public static class Store
  {
    static HashSet<string> paid = new HashSet<string>();
    internal static void Reset() { paid.Clear(); }
    public static void Initialize(Action onInitialized) { Engine.Post(onInitialized); }
    public static void Purchase(string productId, Action<string, bool> onResult) { Engine.Post(() => onResult(productId, paid.Contains(productId))); }
    /// <summary>A test's own call only.</summary>
    public static void MarkPaid(string productId) { paid.Add(productId); }
  }
}

namespace UnityEngine.SocialPlatforms
{
  public interface ILocalUser
  {
    bool authenticated { get; }
    void Authenticate(Action<bool> callback);
  }

  public interface IAchievement
  {
    string id { get; }
    bool completed { get; }
  }
}

namespace UnityEngine
{
  /// <summary>Sign-in answers yes on the next frame; the player has no achievements.</summary>
  public static class Social
  {
    class LocalUser : ILocalUser
    {
      public bool authenticated { get; set; }
      public void Authenticate(Action<bool> callback) { Engine.Post(() => { authenticated = true; callback?.Invoke(true); }); }
    }

    public static ILocalUser localUser { get; private set; } = new LocalUser();
    public static bool achievementsShown;
    internal static void Reset() { localUser = new LocalUser(); achievementsShown = false; }
    public static void ShowAchievementsUI() { achievementsShown = localUser.authenticated; }
    public static void LoadAchievements(Action<IAchievement[]> callback) { Engine.Post(() => callback(new IAchievement[0])); }
  }
}

/// <summary>Zones that Configure names have a video available.</summary>
public static class AdColony
{
  static string[] zones = new string[0];
  public static Action<bool, string> OnAdAvailabilityChange;
  public static List<string> shown = new List<string>();

  public static void Configure(string appVersion, string appId, string[] zoneIds)
  {
    zones = zoneIds;
    foreach (string zone in zoneIds)
      Engine.Post(() => OnAdAvailabilityChange?.Invoke(true, zone));
  }

  public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }
  public static void ShowVideoAd(string zoneId) { shown.Add(zoneId); }
}

public static class Flurry
{
  public static void logEvent(string eventName, bool timed) { Debug.Log("Flurry logEvent " + eventName + (timed ? " timed" : "")); }
  public static void endTimedEvent(string eventName) { Debug.Log("Flurry endTimedEvent " + eventName); }
}

/// <summary>External storage is the folder that the OBB_PATH setting names; Google Play is the folder OBB_STORE names.</summary>
public static class GooglePlayDownloader
{
  public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }
  public static string GetExpansionFilePath() { return Environment.GetEnvironmentVariable("OBB_PATH"); }

  /// <summary>The main expansion file in the app's own folder: main.[version code].[package].obb.</summary>
  public static string GetMainOBBPath(string expansionFilePath)
  {
    return Directory.Exists(expansionFilePath) ? Directory.GetFiles(expansionFilePath, "main.*.obb").FirstOrDefault() : null;
  }

  public static void FetchOBB()
  {
    string store = Environment.GetEnvironmentVariable("OBB_STORE"), path = GetExpansionFilePath();
    Task.Run(() =>
    {
      foreach (string file in Directory.GetFiles(store, "*.obb"))
        File.Copy(file, Path.Combine(path, Path.GetFileName(file)), true);
    });
  }
}
