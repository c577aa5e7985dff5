// Stand-in for Unity's physics: rigidbodies that move by their velocity, sphere overlaps that raise trigger and collision messages, layers.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public float mass = 1f;
    public bool isKinematic;

    public void AddForce(Vector3 force)
    {
      // Velocity changes at once, so reading it right after the call already shows the push,
      // unlike Unity, which applies the force during the next physics step.
      if (!isKinematic)
        velocity += force / mass * Time.fixedDeltaTime;
    }
  }

  public class Collider : Component
  {
    public bool isTrigger;
    public bool enabled = true;

    public Rigidbody attachedRigidbody
    {
      get
      {
        for (Transform t = transform; t != null; t = t.parent)
          if (t.GetComponent<Rigidbody>() != null)
            return t.GetComponent<Rigidbody>();
        return null;
      }
    }
  }

  public class SphereCollider : Collider
  {
    public float radius = 0.5f;
  }

  public class Collision
  {
    public GameObject gameObject;
    public Rigidbody rigidbody;
    public Collider collider;
  }

  public static class Physics
  {
    static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
    static Dictionary<(int, int), (SphereCollider a, SphereCollider b, bool trigger)> touching = new Dictionary<(int, int), (SphereCollider, SphereCollider, bool)>();

    static (int, int) Key(Collider a, Collider b) { return a.id < b.id ? (a.id, b.id) : (b.id, a.id); }

    public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
    {
      if (ignore)
      {
        ignored.Add(Key(a, b));
        touching.Remove(Key(a, b));
      }
      else
        ignored.Remove(Key(a, b));
    }

    internal static void Reset()
    {
      ignored.Clear();
      touching.Clear();
    }

    internal static void Step(float dt)
    {
      var scene = Engine.Scene().Where(g => g.activeInHierarchy).ToList();
      foreach (Rigidbody rb in scene.SelectMany(g => g.components).OfType<Rigidbody>().Where(r => !r.isKinematic))
        rb.transform.position += rb.velocity * dt;
      var colliders = scene.SelectMany(g => g.components).OfType<SphereCollider>().Where(c => c.enabled).ToList();
      var now = new Dictionary<(int, int), (SphereCollider a, SphereCollider b, bool trigger)>();
      for (int i = 0; i < colliders.Count; i++)
        for (int j = i + 1; j < colliders.Count; j++)
        {
          SphereCollider a = colliders[i], b = colliders[j];
          var key = Key(a, b);
          Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
          if (ignored.Contains(key) || (ra == null && rb == null) || ra == rb)
            continue;
          if (Vector3.Distance(a.transform.position, b.transform.position) > Radius(a) + Radius(b))
            continue;
          now[key] = touching.TryGetValue(key, out var was) ? was : (a, b, a.isTrigger || b.isTrigger);
          // Solid contacts get only the entering message, unlike Unity, which also sends
          // OnCollisionStay and OnCollisionExit.
          if (was.a == null)
            Contact(a, b, now[key].trigger ? "OnTriggerEnter" : "OnCollisionEnter");
          else if (was.trigger)
            Contact(a, b, "OnTriggerStay");
        }
      foreach (var gone in touching.Where(t => !now.ContainsKey(t.Key)).ToList())
        if (gone.Value.trigger && gone.Value.a != null && gone.Value.b != null)
          Contact(gone.Value.a, gone.Value.b, "OnTriggerExit");
      touching = now;
    }

    static float Radius(SphereCollider c)
    {
      Vector3 s = c.transform.lossyScale;
      // Only the x and y scale count, unlike Unity, which sizes a sphere by the largest of all
      // three axes.
      return c.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
    }

    static void Contact(Collider a, Collider b, string message)
    {
      bool collision = message == "OnCollisionEnter";
      if (a != null && b != null)
        Engine.Message(a.gameObject, message, collision ? new Collision { gameObject = b.gameObject, rigidbody = b.attachedRigidbody, collider = b } : (object)b);
      if (a != null && b != null)
        Engine.Message(b.gameObject, message, collision ? new Collision { gameObject = a.gameObject, rigidbody = a.attachedRigidbody, collider = a } : (object)a);
    }
  }

  /// <summary>Unity's built-in layers and the game's own from ProjectSettings/TagManager.asset.</summary>
  public static class LayerMask
  {
    static List<string> layers;

    public static int NameToLayer(string name)
    {
      if (layers == null)
      {
        string file = Path.Combine(System.AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
        layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        if (File.Exists(file))
          layers = File.ReadAllLines(file).SkipWhile(l => l.Trim() != "layers:").Skip(1)
            .TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().TrimStart('-').Trim()).ToList();
      }
      return layers.IndexOf(name);
    }
  }
}
