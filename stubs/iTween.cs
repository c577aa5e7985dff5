// Stand-in for iTween: RotateBy and MoveTo tweens, with speed, delay, easing and oncomplete, run in the engine's frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
  bool rotate;
  Vector3 from, to, by;
  Quaternion fromRotation;
  float delay, speed, duration, elapsed = -1f;
  string easeType = "easeOutExpo", oncomplete;

  public static Hashtable Hash(params object[] args)
  {
    var hash = new Hashtable();
    // An odd trailing argument is dropped silently here; iTween itself logs an error for an odd
    // count.
    for (int i = 0; i + 1 < args.Length; i += 2)
      hash[args[i]] = args[i + 1];
    return hash;
  }

  /// <summary>"z" in whole turns, "speed" in degrees a second.</summary>
  public static void RotateBy(GameObject target, Hashtable args)
  {
    iTween t = Launch(target, args, true);
    // Only z is read; iTween also takes x, y and an amount vector.
    t.by = new Vector3(0f, 0f, Convert.ToSingle(args["z"] ?? 0f) * 360f);
  }

  /// <summary>"position", "speed" in units a second.</summary>
  public static void MoveTo(GameObject target, Hashtable args)
  {
    // position must be a Vector3 here; iTween also accepts a Transform.
    Launch(target, args, false).to = (Vector3)args["position"];
  }

  /// <summary>A new tween ends a running one of the same kind on the object.</summary>
  static iTween Launch(GameObject target, Hashtable args, bool rotate)
  {
    foreach (iTween running in target.components.OfType<iTween>().Where(r => r.rotate == rotate))
      Destroy(running);
    iTween t = target.AddComponent<iTween>();
    t.rotate = rotate;
    t.delay = Convert.ToSingle(args["delay"] ?? 0f);
    t.speed = Convert.ToSingle(args["speed"] ?? 0f);
    t.duration = Convert.ToSingle(args["time"] ?? 1f);
    t.easeType = (string)args["easeType"] ?? t.easeType;
    t.oncomplete = (string)args["oncomplete"];
    return t;
  }

  void Update()
  {
    if (elapsed < 0f)
    {
      delay -= Time.deltaTime;
      if (delay > 0f)
        return;
      elapsed = 0f;
      from = transform.position;
      fromRotation = transform.rotation;
      if (speed > 0f)
        duration = (rotate ? by.magnitude : Vector3.Distance(from, to)) / speed;
    }
    elapsed += Time.deltaTime;
    float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
    float e = Ease(p);
    if (rotate)
      transform.rotation = fromRotation * Quaternion.AngleAxis(by.z * e, Vector3.forward);
    else
      transform.position = from + (to - from) * e;
    if (p < 1f)
      return;
    Destroy(this);
    if (oncomplete != null)
      gameObject.SendMessage(oncomplete);
  }

  float Ease(float t)
  {
    switch (easeType)
    {
      case "linear": return t;
      case "easeInCubic": return t * t * t;
      case "easeOutCubic": return 1f - (1f - t) * (1f - t) * (1f - t);
      case "easeInOutCubic": return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
      case "easeInOutSine": return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
      default: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
    }
  }
}
