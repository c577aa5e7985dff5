/*
 * Talks to Unity's Social API: Start asks it to authenticate and the callback only logs the
 * outcome, while the other calls open the achievements screen or fetch the achievements and log
 * each completed id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Signs the local user in at start; AchievementsButton waits for it.
/// </summary>
public class GameCenterNew : MonoBehaviour
{
  void Start()
  {
    Social.localUser.Authenticate(OnAuthenticated);
  }

  void OnAuthenticated(bool a_success)
  {
    Debug.Log("GameCenter authenticated: " + a_success);
  }

  public static void ShowAchievements()
  {
    Social.ShowAchievementsUI();
  }

  public void TestForAchievements()
  {
    Social.LoadAchievements(OnAchievementsLoaded);
  }

  void OnAchievementsLoaded(IAchievement[] a_achievements)
  {
    foreach (IAchievement achievement in a_achievements)
    {
      if (achievement.completed)
        Debug.Log("Achievement completed: " + achievement.id);
    }
  }
}
