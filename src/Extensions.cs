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
}
