// Stand-in for 2D Toolkit: sprites on placeholder collections, text meshes, fonts, UI items and the platform setting. No renderer.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A placeholder collection: the names of its sprites, each blank, all of one size.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
  public List<string> spriteNames = new List<string>();
  public Bounds bounds = new Bounds(Vector3.zero, new Vector3(100f, 100f, 0f));
}

public class tk2dSprite : MonoBehaviour
{
  public tk2dSpriteCollectionData Collection;
  public int spriteId;
  public Color color = Color.white;

  public int GetSpriteIdByName(string name) { return Collection == null ? -1 : Collection.spriteNames.IndexOf(name); }
  public Bounds GetBounds() { return Collection == null ? new Bounds() : Collection.bounds; }
}

public class tk2dAnimatedSprite : tk2dSprite
{
  public string playingClip;
  public void Play(string name) { playingClip = name; }
}

public class tk2dFontData : UnityEngine.Object
{
}

public class tk2dTextMesh : MonoBehaviour
{
  public tk2dFontData font;
  public string text = "";
  public Color color = Color.white;
  public Vector3 scale = Vector3.one;
  public float LineSpacing;
  public void Commit() { }
}

public class tk2dUIItem : MonoBehaviour
{
  public event Action OnClick;
  /// <summary>The host's click.</summary>
  public void SimulateClick() { OnClick?.Invoke(); }
}

public class tk2dUITextInput : MonoBehaviour
{
  string text = "";
  public bool IsFocus;
  public event Action<tk2dUITextInput> OnTextChange;
  public string Text { get { return text; } set { text = value; } }
  public void InputSelected() { IsFocus = true; }

  /// <summary>The host's typing: the new text, then OnTextChange.</summary>
  public void SimulateTyping(string value)
  {
    text = value;
    OnTextChange?.Invoke(this);
  }
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
  public int SelectedIndex { get; set; } = -1;
}

public static class tk2dSystem
{
  public static string CurrentPlatform = "1x";
}
