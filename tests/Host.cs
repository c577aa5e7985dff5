using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part: a fresh scene per test, objects as a scene file would hold them, and the console.</summary>
public abstract class Host : IDisposable
{
  readonly StringWriter log = new StringWriter();
  readonly TextWriter console = Console.Out;

  protected Host()
  {
    Engine.Reset();
    PlayerPrefs.DeleteAll();
    Console.SetOut(log);
  }

  public void Dispose() { Console.SetOut(console); }

  protected string Log { get { return log.ToString(); } }

  protected static GameObject Make(string name, Transform parent = null, params Type[] components)
  {
    var go = new GameObject(name);
    if (parent != null)
      go.transform.SetParent(parent, false);
    foreach (Type t in components)
      go.AddComponent(t);
    return go;
  }

  protected static tk2dSprite Sprite(GameObject go, params string[] names)
  {
    var sprite = go.AddComponent<tk2dSprite>();
    sprite.Collection = new tk2dSpriteCollectionData();
    sprite.Collection.spriteNames.AddRange(names);
    return sprite;
  }
}
