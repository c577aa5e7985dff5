/*
 * Removes itself when the game is fully paid or no longer a trial. Otherwise it stays dimmed until
 * the purchaser is initialised, checking every 0.5 seconds, and then lets one press start the
 * remove-ads purchase.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour
{
  private bool isActive;
  public tk2dSprite icon;
  public tk2dTextMesh text;

  private System.Collections.IEnumerator Start()
  {
    if (TrialManager.IsFullPaid())
    {
      DestroyObject(gameObject);
      Debug.Log("Full paid - destroy remove ads button");
      yield break;
    }

    while (!Purchaser.isInitialized())
    {
      icon.color = new Color(1f, 1f, 1f, 0.5f);
      yield return new WaitForSeconds(0.5f);
    }
    icon.color = Color.white;
    isActive = true;
  }

  private void Update()
  {
    // Checked every frame, so the button disappears once the trial ends.
    if (!TrialManager.IsTrial())
    {
      Debug.Log("Update: not trial - destroy remove ads button");
      DestroyObject(gameObject);
    }
  }

	private void OnButtonPressed ()
	{
    if (!isActive)
      return;

    Purchaser.removeAds();
    // Further presses are ignored after one request.
    isActive = false;
  }
}
