using UnityEngine;

/// <summary>
/// A closed Catmull-Rom path through the child transforms, in their order.
/// </summary>
public class SplineComponent : MonoBehaviour
{
  private const int STEPS = 20;

  /// <summary>
  /// The point at a_distance along the path; the distance wraps round, since callers let it grow
  /// without end.
  /// </summary>
  public Vector3 GetPosition(float a_distance)
  {
    int count = transform.childCount;
    if (count == 0)
      return transform.position;
    Vector3[] points = new Vector3[count * STEPS + 1];
    float[] lengths = new float[points.Length];
    for (int i = 0; i < points.Length; i++)
    {
      points[i] = Point(i / STEPS % count, (float)(i % STEPS) / STEPS);
      if (i > 0)
        lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
    }
    float total = lengths[points.Length - 1];
    if (total <= 0f)
      return points[0];
    float d = a_distance % total;
    if (d < 0f)
      d += total;
    int j = 1;
    while (j < points.Length - 1 && lengths[j] < d)
      j++;
    float segment = lengths[j] - lengths[j - 1];
    return Vector3.Lerp(points[j - 1], points[j], segment > 0f ? (d - lengths[j - 1]) / segment : 0f);
  }

  private Vector3 Point(int a_segment, float t)
  {
    int n = transform.childCount;
    Vector3 p0 = transform.GetChild((a_segment + n - 1) % n).position;
    Vector3 p1 = transform.GetChild(a_segment).position;
    Vector3 p2 = transform.GetChild((a_segment + 1) % n).position;
    Vector3 p3 = transform.GetChild((a_segment + 2) % n).position;
    return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
      + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
  }
}
