using UnityEngine;

/// <summary>
/// Runs the changes that Extensions.SetAlpha, SetScale and SetLightness start on a sprite; a speed
/// of 0 means that value is at rest.
/// </summary>
public class SpriteTween : MonoBehaviour
{
  public float alphaTarget, alphaSpeed;
  public float scaleTarget, scaleSpeed;
  public float lightnessTarget, lightnessSpeed;

  void Update()
  {
    tk2dSprite sprite = GetComponent<tk2dSprite>();
    Color c = sprite.color;
    c.a = Run(c.a, ref alphaSpeed, alphaTarget);
    if (lightnessSpeed != 0f)
    {
      c.r = c.g = c.b = Run(c.r, ref lightnessSpeed, lightnessTarget);
    }
    sprite.color = c;
    if (scaleSpeed != 0f)
    {
      float s = Run(transform.localScale.x, ref scaleSpeed, scaleTarget);
      transform.localScale = new Vector3(s, s, transform.localScale.z);
    }
  }

  private static float Run(float a_value, ref float a_speed, float a_target)
  {
    if (a_speed == 0f)
      return a_value;
    a_value = Mathf.MoveTowards(a_value, a_target, a_speed * Time.deltaTime);
    if (a_value == a_target)
      a_speed = 0f;
    return a_value;
  }
}
