// Stand-in for the Unity engine's transforms and maths: Transform, Vector2, Vector3, Quaternion, Mathf, Color, Rect, Bounds, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Transform : Component
  {
    internal Transform parent_;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get { return parent_; } set { SetParent(value); } }
    public Transform root { get { return parent_ == null ? this : parent_.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
      Vector3 position = this.position;
      Quaternion rotation = this.rotation;
      parent_?.children.Remove(this);
      parent_ = p;
      p?.children.Add(this);
      if (worldPositionStays)
      {
        this.position = position;
        this.rotation = rotation;
      }
    }

    public Transform Find(string path)
    {
      Transform t = this;
      foreach (string part in path.Split('/'))
      {
        t = t.children.Find(c => c.name == part);
        if (t == null)
          return null;
      }
      return t;
    }

    public Transform FindChild(string path) { return Find(path); }

    public Vector3 lossyScale
    {
      get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); }
    }

    public Vector3 position
    {
      get { return parent_ == null ? localPosition : parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition) + parent_.position; }
      set
      {
        if (parent_ == null)
        {
          localPosition = value;
          return;
        }
        Vector3 s = parent_.lossyScale;
        Vector3 v = Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
        localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
      }
    }

    public Quaternion rotation
    {
      get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
      set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
    }
  }

  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y) : this(x, y, 0f) { }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
    public void Normalize() { this = normalized; }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object o) { return o is Vector3 v && this == v; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
  }

  public struct Quaternion
  {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
      Vector3 n = axis.normalized * (float)Math.Sin(angle * Mathf.Deg2Rad / 2);
      return new Quaternion(n.x, n.y, n.z, (float)Math.Cos(angle * Mathf.Deg2Rad / 2));
    }

    /// <summary>Unity's order: z, then x, then y.</summary>
    public static Quaternion Euler(float x, float y, float z)
    {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
    }

    public Vector3 eulerAngles
    {
      get
      {
        float ex = (float)Math.Asin(Mathf.Clamp(-2f * (y * z - w * x), -1f, 1f));
        float ey = Mathf.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
        float ez = Mathf.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
        return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
      }
    }

    static float Wrap(float a) { a %= 360f; return a < 0f ? a + 360f : a; }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
      return new Vector3(r.x, r.y, r.z);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
    public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

    public static float Angle(Quaternion a, Quaternion b)
    {
      float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
      return d > 1f - 1e-6f ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
      t = Mathf.Clamp01(t);
      float s = Dot(a, b) < 0f ? -1f : 1f;
      var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
      float m = (float)Math.Sqrt(Dot(q, q));
      return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
      t = Mathf.Clamp01(t);
      float d = Dot(a, b);
      if (d < 0f)
      {
        b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        d = -d;
      }
      if (d > 0.9995f)
        return Lerp(a, b, t);
      double th = Math.Acos(d);
      float wa = (float)(Math.Sin((1 - t) * th) / Math.Sin(th)), wb = (float)(Math.Sin(t * th) / Math.Sin(th));
      return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
      float angle = Angle(from, to);
      return angle == 0f ? to : Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
    }
  }

  public static class Mathf
  {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static float Abs(float f) { return Math.Abs(f); }
    public static float DeltaAngle(float current, float target)
    {
      // A difference of exactly -180 stays -180 here, while Unity's DeltaAngle turns it into 180,
      // so Unity's results lie in (-180, 180].
      float d = (target - current) % 360f;
      return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
    }
    public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
    public static float MoveTowards(float current, float target, float maxDelta)
    {
      return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
  }

  public struct Rect
  {
    public float x, y, width, height;
    /// <summary>
    /// Only the four fields exist, unlike Unity's Rect, which also offers members such as xMin,
    /// center and Contains.
    /// </summary>
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Bounds
  {
    /// <summary>
    /// Only the centre and size are kept, unlike Unity's Bounds, which also has extents, min, max
    /// and Contains.
    /// </summary>
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
  }

  public static class Random
  {
    /// <summary>
    /// A fixed seed of 0 makes every run draw the same sequence, unlike Unity, which starts from a
    /// different seed each run.
    /// </summary>
    internal static System.Random state = new System.Random(0);
    /// <summary>
    /// NextDouble never returns 1, so values lie in [0, 1), unlike Unity's Random.value, which can
    /// also return 1.
    /// </summary>
    public static float value { get { return (float)state.NextDouble(); } }
  }
}
