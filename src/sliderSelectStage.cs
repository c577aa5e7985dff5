using UnityEngine;

/// <summary>
/// Slides between the stage pages, its children, one page width apart.
/// </summary>
public class sliderSelectStage : MonoBehaviour
{
  public float pageWidth = 2048f;
  public float speed = 4000f;
  private int currentPage;
  private Vector3 startPosition;

  void Start()
  {
    startPosition = transform.position;
  }

  /// <summary>
  /// A swipe to the left (x below 0) shows the next page, to the right the previous one.
  /// </summary>
  public void OnEnded(Vector2 a_swipe)
  {
    int page = currentPage + (a_swipe.x < 0f ? 1 : -1);
    if (page < 0 || page >= transform.childCount)
      return;
    currentPage = page;
    iTween.MoveTo(gameObject, iTween.Hash("position", startPosition - new Vector3(pageWidth * page, 0f, 0f),
      "speed", speed, "easeType", "easeOutCubic"));
  }
}
