/*
 * Draws a full-screen texture in OnGUI whose alpha moves between 0 and maxAlpha at fadeSpeed per
 * second. FadeIn, FadeOut and FadeInOut set the state, starting alpha and direction, and Start
 * begins a FadeInOut. When a fade ends, the state returns to None and fadeCompleteDelegate is
 * called.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour 
{
  public delegate void FadeCompleteDelegate();
  public Texture2D fadeTexture;
  private CameraScript.FadeState state = CameraScript.FadeState.None;
  public float fadeSpeed = 0.3f;
  public int depth = -1000;
  public float maxAlpha = 0.5f;
  private float fadeDir = -1f;
  private float alpha;
  public CameraScript.FadeCompleteDelegate fadeCompleteDelegate;

  private void Awake()
  {
    // Clears the static diamond count as this object wakes.
    DiamondScript.count = 0;
	}

  private void Start()
  {
    Application.targetFrameRate = 0;
    FadeInOut();
	}

  private void Update()
  {
	}

  private void OnGUI()
  {
    // Nothing is drawn between fades.
    if (state == CameraScript.FadeState.None)
      return;

    // With fadeSpeed 0.3 and maxAlpha 0.5, one direction takes about 1.7 seconds.
    alpha += fadeDir * fadeSpeed * Time.deltaTime;
    alpha = Mathf.Clamp(alpha, 0f, maxAlpha);
    Color color = GUI.color;
    color.a = alpha;
    GUI.color = color;
    GUI.depth = depth;
    GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fadeTexture); 
    // At the top, a FadeIn ends at once: alpha snaps to 0 and the delegate is called. A FadeInOut
    // turns round and falls back instead.
    if (alpha >= maxAlpha)
    {
      if (state == CameraScript.FadeState.FadeIn)
      {
        state = CameraScript.FadeState.None;
        alpha = 0f;
        if (fadeCompleteDelegate != null)
        {
          fadeCompleteDelegate();
        }
        return;
      }
      else if (state == CameraScript.FadeState.FadeInOut)
      {
        fadeDir = -1f;
      }
    }
    // Reaching 0 ends a FadeOut or FadeInOut.
    if (alpha <= 0f)
    {
      alpha = 0f;
      state = CameraScript.FadeState.None;
      if (fadeCompleteDelegate != null)
      {
        fadeCompleteDelegate();
      }
    }
  }

  public void FadeIn()
  {
    state = CameraScript.FadeState.FadeIn;
    alpha = 0f;
    fadeDir = 1f;
  }

	
  public void FadeOut()
  {
    state = CameraScript.FadeState.FadeOut;
    alpha = maxAlpha;
    fadeDir = -1f;
  }

  public void FadeInOut()
  {
    state = CameraScript.FadeState.FadeInOut;
    alpha = 0f;
    fadeDir = 1f;
  }

  private enum FadeState
  {
    None,
    FadeIn,
    FadeOut,
    FadeInOut
  }
}
