using UnityEngine;

public static class Extensions
{
  /// <summary>
  /// Fits the sprite into a_width x a_height keeping aspect ratio: shrinks if too big, otherwise
  /// grows to the tighter axis, then centres it.
  /// </summary>
  public static void SetUpSize(this tk2dSprite sprite, int a_width, int a_height)
  {
    sprite.transform.localScale = Vector3.one;
    Bounds bounds = sprite.GetBounds();

    float scale = 1.0f;
    if (bounds.size.x > a_width)
    {
      scale = a_width / bounds.size.x;
    }

    if (bounds.size.y > a_height)
    {
      float n = a_height / bounds.size.y;
      if (n < scale)
      {
        scale = n; 
      }
    }

    // Example: bounds 50x20 into 100x100 gives x ratio 2 and y ratio 5; the smaller, 2, wins.
    if (scale == 1.0f)
    {
      if (bounds.size.x < a_width)
      {
        scale = a_width / bounds.size.x;
      }

      if (bounds.size.y <= a_height)
      {
        float n = a_height / bounds.size.y;
        if (n < scale)
        {
          scale = n;
        }
      }
    }


    sprite.transform.localScale = new Vector3(scale, scale, 1.0f);
    sprite.transform.localPosition = new Vector3(0f, 0f, -0.05f) - bounds.center * scale;
  }

  /// <summary>
  /// The colour's alpha runs at a_speed per second, up where a_speed is positive and down where it
  /// is negative, and stops at a_value; a value that does not lie that way runs to 1 or 0.
  /// </summary>
  public static void SetAlpha(this tk2dSprite sprite, float a_value, float a_speed)
  {
    SpriteTween tween = Tween(sprite);
    tween.alphaTarget = Target(sprite.color.a, a_value, a_speed);
    tween.alphaSpeed = Mathf.Abs(a_speed);
  }

  public static void SetScale(this tk2dSprite sprite, float a_value, float a_speed)
  {
    SpriteTween tween = Tween(sprite);
    tween.scaleTarget = Target(sprite.transform.localScale.x, a_value, a_speed);
    tween.scaleSpeed = Mathf.Abs(a_speed);
  }

  /// <summary>
  /// The lightness is the colour's r, g and b together.
  /// </summary>
  public static void SetLightness(this tk2dSprite sprite, float a_value, float a_speed)
  {
    SpriteTween tween = Tween(sprite);
    tween.lightnessTarget = Target(sprite.color.r, a_value, a_speed);
    tween.lightnessSpeed = Mathf.Abs(a_speed);
  }

  private static SpriteTween Tween(tk2dSprite sprite)
  {
    SpriteTween tween = sprite.GetComponent<SpriteTween>();
    if (tween == null)
      tween = sprite.gameObject.AddComponent<SpriteTween>();
    return tween;
  }

  private static float Target(float a_from, float a_value, float a_speed)
  {
    if (a_speed > 0f)
      return a_value > a_from ? a_value : 1f;
    return a_value < a_from ? a_value : 0f;
  }
}
