using UnityEngine;

public class ChartBoostShow : MonoBehaviour
{
  // Time.realtimeSinceStartup before which no interstitial is shown.
  public static float nextShowTime;
}
