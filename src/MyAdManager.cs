/*
 * MyAdManager is a base whose SafeShowAds returns 0 and whose GetChance returns its static chance.
 * MyUnityAdManager overrides both using Unity Ads. Its Instance finds or creates one object that
 * survives scene loads, and StaticInit marks it ready. SafeShowAds then shows an ad when one is
 * ready and returns delay.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MyAdManager : MonoBehaviour
{
  public static int chance = 0;
  public static float delay;

  public virtual float SafeShowAds()
  {
    return 0f;
  }

  public virtual int GetChance()
  {
    return chance;
  }

}

public class MyUnityAdManager : MyAdManager
{
  /// <summary>
  /// Seconds added to nextShowTime after a finished ad.
  /// </summary>
  private float rewardTime = 7.0f * 60f; // 7 minutes
  public static bool init;
  private static MyUnityAdManager instance;
  /// <summary>
  /// These hide the base statics: reads through MyAdManager.chance still get 0, while this class's
  /// members see 100 and 250.
  /// </summary>
  public static new int chance = 100;
  public static new float delay = 250f;

  public static MyUnityAdManager Instance
  {
    get
    {
      if (instance == null)
      {
        instance = FindObjectOfType<MyUnityAdManager>();
        if (instance == null)
        {
          GameObject go = new GameObject("MyUnityAdManager");
          instance = go.AddComponent(typeof(MyUnityAdManager)) as MyUnityAdManager;
          DontDestroyOnLoad(go);
        }
      }
      return instance;
    }
  }

  public static void StaticInit()
  {
    Instance.Init();
  }

  /// <summary>
  /// Reads the instance field directly, so nothing happens until Instance has been used.
  /// </summary>
  public static void SafeCashAds()
  {
    if (chance == 0)
      return;

    if (instance != null)
    {
      instance.CashAds();
    }
  }

  public void Init()
  {
    init = true;
  }

    public void CashAds()
    {
        CashAds("Default");
    }

    public void CashAds(string a_name)
    {
        if (!init)
            return;
    }

    public bool ShowAds()
  {
    return ShowAds("Default");
  }

  public bool ShowAds(string a_name)
  {
    // Before Init nothing is shown.
    if (!init)
        return false;
		
			// A ready ad is shown with HandleShowResult as its callback; returning true means only
			// that the show was started.
			if(Advertisement.IsReady()) {
				  ShowOptions options = new ShowOptions();
				  options.resultCallback = HandleShowResult;
				  Advertisement.Show(options);
				  return true;
        }
        else
		{
			Debug.Log("ads not ready");
			return false;
		}
    }

  private void HandleShowResult(ShowResult result)
  {
    switch (result)
    {
      case ShowResult.Finished:
        Debug.Log("The ad was successfully shown.");
		    // Only a finished ad pushes nextShowTime forward, by 420 seconds.
		    ChartBoostShow.nextShowTime += rewardTime;
        break;
      case ShowResult.Skipped:
        Debug.Log("The ad was skipped before reaching the end.");
        break;
      case ShowResult.Failed:
        Debug.LogError("The ad failed to be shown.");
        break;
    }
  }

  public override float SafeShowAds()
  {
    if (ShowAds())
    {
      return delay;
    }
    return 0f;
  }

  public override int GetChance()
  {
    // Chance stays 0 until Init has run.
    if (!init)
      return 0;
    return chance;
  }
}
