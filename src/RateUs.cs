/*
 * Closes the rating popup. Any choice stops the prompt from returning, and a choice above index 2
 * also opens the rating URL before the main menu loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUs : MonoBehaviour
{
  public tk2dUIToggleButtonGroup group;

  private void RateMyApp()
  {
    // No selection only closes the popup.
    if (group.SelectedIndex == -1)
    {
      DestroyObject(gameObject);
      return;
    }

    PlayerPrefs.SetInt("RateUsDisabled", 1);
    if (group.SelectedIndex > 2)
    {
      Application.OpenURL(TrialManager.RateUsURL);
    }

    SceneManager.LoadScene("MainMenu");
    DestroyObject(gameObject);
  }

  private void Close()
  {
    DestroyObject(gameObject);
  }
}
