using UnityEngine;

public static class DeviceUtil
{
  public static int width
  {
    get { return Screen.width; }
  }

  /// <summary>
  /// A phone's screen is 3:2 or wider; an iPad's is 4:3.
  /// </summary>
  public static bool IsPhone()
  {
    float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
    return ratio >= 1.5f;
  }
}
