/*
 * A button that stays half-transparent and ignores presses until the local user is authenticated,
 * checking every 0.1 seconds. Once signed in, it turns opaque, accepts presses and asks
 * GameCenterNew to check achievements.
 */
using System.Collections;
using UnityEngine;

public class AchievementsButton : MonoBehaviour
{
  private bool isActive;
  public tk2dSprite icon;
 
  private IEnumerator Start()
  {
    while (!Social.localUser.authenticated)
    {
      icon.color = new Color(1f, 1f, 1f, 0.5f);
      yield return new WaitForSeconds(0.1f);
    }
    icon.color = Color.white;
    isActive = true;

    GameCenterNew gameCenter = FindObjectOfType<GameCenterNew>();
    if (gameCenter != null)
    {
      gameCenter.TestForAchievements();
    }
  }

  private void Update()
  {
  }

  private void OnButtonPressed()
  {
    if (!isActive)
      return;
    GameCenterNew.ShowAchievements();
  }
}
