// Stand-in for the Unity engine's object model and frame loop: objects, components, messages, coroutines, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public class Object
  {
    static int lastId;
    internal readonly int id = ++lastId;
    internal bool destroyed;
    internal string objectName = "";

    public string name
    {
      get { return this is Component c ? c.gameObject.objectName : objectName; }
      set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
    }

    public static bool operator ==(Object a, Object b)
    {
      bool aNull = (object)a == null || a.destroyed;
      bool bNull = (object)b == null || b.destroyed;
      if (aNull || bNull)
        return aNull && bNull;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return o != null; }
    public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
    public override int GetHashCode() { return id; }
    public override string ToString() { return name; }

    public static void Destroy(Object o, float t = 0f) { Engine.Destroy(o, t); }
    public static void DestroyObject(Object o, float t = 0f) { Engine.Destroy(o, t); }

    public static void DontDestroyOnLoad(Object o)
    {
      GameObject go = o as GameObject ?? ((Component)o).gameObject;
      go.transform.root.gameObject.kept = true;
    }

    public static Object Instantiate(Object original)
    {
      return Engine.Clone(original, null, null);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      return Engine.Clone(original, position, rotation);
    }

    public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

    public static Object[] FindObjectsOfType(Type type)
    {
      // Components on inactive objects are found too, unlike Unity, which skips inactive objects;
      // only components are searched, so asking for GameObject gives an empty array here, while
      // Unity returns the game objects.
      var found = Engine.Scene().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
      Array array = Array.CreateInstance(type, found.Count);
      for (int i = 0; i < found.Count; i++)
        array.SetValue(found[i], i);
      return (Object[])array;
    }
  }

  public sealed class GameObject : Object
  {
    internal List<Component> components = new List<Component>();
    internal bool activeSelf_ = true;
    internal bool asset;
    internal bool kept;
    public int layer;
    public string tag = "Untagged";
    public Transform transform { get; private set; }
    public GameObject gameObject { get { return this; } }

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
      objectName = name;
      transform = new Transform();
      transform.gameObject = this;
      components.Add(transform);
      Engine.objects.Add(this);
    }

    public bool activeSelf { get { return activeSelf_; } }
    public bool activeInHierarchy { get { return activeSelf_ && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); } }
    internal bool InScene { get { return !destroyed && !transform.root.gameObject.asset; } }

    public void SetActive(bool value)
    {
      if (activeSelf_ == value)
        return;
      bool was = activeInHierarchy;
      activeSelf_ = value;
      if (was != activeInHierarchy)
        Engine.ActiveChanged(this, value);
    }

    public Component AddComponent(Type type)
    {
      var c = (Component)Activator.CreateInstance(type, true);
      c.gameObject = this;
      components.Add(c);
      if (activeInHierarchy)
        Engine.Wake(c);
      return c;
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

    public T[] GetComponentsInChildren<T>()
    {
      return Engine.Tree(this).Where(g => g.activeInHierarchy || g.asset || g == this).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public bool CompareTag(string t) { return tag == t; }

    public void SendMessage(string methodName) { SendMessage(methodName, null); }

    public void SendMessage(string methodName, object value)
    {
      if (!Engine.Message(this, methodName, value))
        Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    /// <summary>By name, or by path from a root object ("Standalone/Profile/Username"); active objects only.</summary>
    public static GameObject Find(string path)
    {
      string[] parts = path.Trim('/').Split('/');
      foreach (GameObject g in Engine.Scene())
      {
        if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy)
          continue;
        Transform t = g.transform;
        bool match = true;
        for (int i = parts.Length - 2; i >= 0 && match; i--)
        {
          t = t.parent;
          match = t != null && t.name == parts[i];
        }
        if (match && (parts.Length == 1 || t.parent == null))
          return g;
      }
      return null;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      // A tag that is not defined gives an empty array here, unlike Unity, which throws.
      return Engine.Scene().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    public bool CompareTag(string t) { return gameObject.CompareTag(t); }
    public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
    public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
  }

  public class Behaviour : Component
  {
    internal bool enabled_ = true;
    internal bool awoken, started;

    public bool enabled
    {
      get { return enabled_; }
      set
      {
        if (enabled_ == value)
          return;
        enabled_ = value;
        if (gameObject.activeInHierarchy && awoken)
          Engine.Call(this, value ? "OnEnable" : "OnDisable");
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      // The routine starts even on an inactive object, unlike Unity, which logs an error and does
      // not start it; here its first part runs at once and Ready ends it at the next step.
      var c = new Coroutine { owner = this, routine = routine };
      Engine.routines.Add(c);
      Engine.Resume(c);
      return c;
    }

    public void Invoke(string methodName, float time)
    {
      Engine.invokes.Add(new Engine.Timed { at = Time.time + time, target = this, method = methodName });
    }

    public static void print(object message) { Debug.Log(message); }
  }

  public class YieldInstruction { }

  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal object waiting;
    internal float resumeAt;
    internal bool done;
  }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  /// <summary>The host's side of the engine: the frame loop, a reset for tests and prefab templates.</summary>
  public static class Engine
  {
    internal class Timed { public float at; public Object target; public string method; }

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> routines = new List<Coroutine>();
    internal static List<Timed> invokes = new List<Timed>();
    static List<Timed> destroys = new List<Timed>();
    static List<Action> posted = new List<Action>();
    static object pendingScene;
    static float fixedTime;
    /// <summary>The scenes of the build, in build order.</summary>
    public static List<string> buildScenes = new List<string>();
    /// <summary>Called after a scene has loaded, so that the host can build what the scene holds.</summary>
    public static Action<string> sceneBuilder;

    public static void Reset(string scene = "Level")
    {
      foreach (GameObject g in objects)
      {
        g.destroyed = true;
        g.components.ForEach(c => c.destroyed = true);
      }
      objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); posted.Clear();
      pendingScene = null;
      fixedTime = 0f;
      Time.time = Time.realtimeSinceStartup = 0f;
      Time.deltaTime = Time.fixedDeltaTime = 0.02f;
      Random.state = new System.Random(0);
      Physics.Reset();
      Application.Reset();
      SceneManager.Clear();
      SceneManager.Set(scene);
      sceneBuilder = null;
    }

    /// <summary>Makes an asset to instantiate: it and its children get no calls and are not found.</summary>
    public static GameObject Prefab(string name)
    {
      var g = new GameObject(name);
      g.asset = true;
      return g;
    }

    public static void Run(float seconds, float frame = 0.02f)
    {
      float end = Time.time + seconds - frame / 2;
      while (Time.time < end)
        Step(frame);
    }

    public static void Step(float dt = 0.02f)
    {
      Time.time += dt;
      Time.realtimeSinceStartup += dt;
      var now = posted.ToList();
      posted.Clear();
      now.ForEach(a => a());
      Starts();
      fixedTime += dt;
      while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
      {
        fixedTime -= Time.fixedDeltaTime;
        Time.deltaTime = Time.fixedDeltaTime;
        Each("FixedUpdate");
        Physics.Step(Time.fixedDeltaTime);
      }
      Time.deltaTime = dt;
      Starts();
      Each("Update");
      foreach (Timed t in invokes.Where(i => i.at <= Time.time).ToList())
      {
        invokes.Remove(t);
        if (t.target != null)
          Message(((Component)t.target).gameObject, t.method, null, (Component)t.target);
      }
      foreach (Coroutine c in routines.ToList())
        if (!c.done && Ready(c))
          Resume(c);
      routines.RemoveAll(c => c.done);
      // OnGUI is called once per step, unlike Unity, which calls it for each GUI event and so more
      // than once a frame.
      Each("OnGUI");
      foreach (Timed t in destroys.Where(d => d.at <= Time.time).ToList())
      {
        destroys.Remove(t);
        Kill(t.target);
      }
      Input.keysUp.Clear();
      if (pendingScene != null)
        LoadNow();
    }

    internal static void Post(Action a) { posted.Add(a); }

    internal static IEnumerable<GameObject> Tree(GameObject g)
    {
      yield return g;
      foreach (Transform c in g.transform.children.ToList())
        foreach (GameObject d in Tree(c.gameObject))
          yield return d;
    }

    internal static List<GameObject> Scene() { return objects.Where(g => g.InScene).ToList(); }

    static List<MonoBehaviour> Live()
    {
      return Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled_ && !b.destroyed).ToList();
    }

    static void Starts()
    {
      foreach (MonoBehaviour b in Live().Where(b => !b.started))
      {
        b.started = true;
        Call(b, "Start");
      }
    }

    static void Each(string method)
    {
      foreach (MonoBehaviour b in Live())
        if (b.started && !b.destroyed && b.enabled_ && b.gameObject.activeInHierarchy)
          Call(b, method);
    }

    internal static void Wake(Component c)
    {
      if (!(c is Behaviour b))
        return;
      if (!b.awoken)
      {
        b.awoken = true;
        Call(b, "Awake");
      }
      if (b.enabled_ && !b.destroyed && b.gameObject.activeInHierarchy)
        Call(b, "OnEnable");
    }

    internal static void ActiveChanged(GameObject g, bool active)
    {
      foreach (GameObject d in Tree(g).Where(d => d.activeSelf_).ToList())
        foreach (Behaviour b in d.components.OfType<Behaviour>().ToList())
        {
          if (active)
            Wake(b);
          else if (b.enabled_ && b.awoken)
            Call(b, "OnDisable");
        }
    }

    static MethodInfo Method(Type type, string name, bool withArgument)
    {
      for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
      {
        var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1);
        if (found.Any())
          return found.First();
      }
      return null;
    }

    internal static bool Call(Component c, string name, object arg = null, bool withArgument = false)
    {
      MethodInfo m = Method(c.GetType(), name, withArgument);
      if (m == null)
        return false;
      object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
      if (result is IEnumerator routine && c is MonoBehaviour mb)
        mb.StartCoroutine(routine);
      return true;
    }

    internal static bool Message(GameObject g, string name, object arg, Component only = null)
    {
      bool received = false;
      foreach (Component c in g.components.ToList())
        if ((only == null || c == only) && !(c is Transform) && !c.destroyed)
          received |= Call(c, name, arg, arg != null);
      return received;
    }

    static bool Ready(Coroutine c)
    {
      if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
      {
        c.done = true;
        return false;
      }
      object w = c.waiting;
      if (w is WaitForSeconds)
        return Time.time >= c.resumeAt - 1e-5f;
      if (w is Coroutine nested)
        return nested.done;
      if (w is WWW www)
        return www.isDone;
      return true;
    }

    internal static void Resume(Coroutine c)
    {
      if (!c.routine.MoveNext())
      {
        c.done = true;
        return;
      }
      object w = c.routine.Current;
      if (w is IEnumerator inner)
        w = c.owner.StartCoroutine(inner);
      if (w is WaitForSeconds s)
        c.resumeAt = Time.time + s.seconds;
      c.waiting = w;
    }

    internal static void Destroy(Object o, float t)
    {
      if (o != null)
        destroys.Add(new Timed { at = Time.time + t, target = o });
    }

    /// <summary>
    /// No OnDestroy is sent to destroyed components or objects, unlike Unity, which calls it on
    /// behaviours that had awoken.
    /// </summary>
    static void Kill(Object o)
    {
      if (o == null)
        return;
      // A Transform is removed like any other component here, unlike Unity, which refuses to
      // destroy it and logs an error.
      if (o is Component c)
      {
        if (c is Behaviour b && b.enabled_ && b.awoken && c.gameObject.activeInHierarchy)
          Call(b, "OnDisable");
        c.gameObject.components.Remove(c);
        c.destroyed = true;
        return;
      }
      var g = (GameObject)o;
      bool active = g.activeInHierarchy;
      foreach (GameObject d in Tree(g).ToList())
      {
        if (active)
          foreach (Behaviour b in d.components.OfType<Behaviour>().Where(b => b.enabled_ && b.awoken && d.activeInHierarchy))
            Call(b, "OnDisable");
      }
      foreach (GameObject d in Tree(g).ToList())
      {
        foreach (Component k in d.components)
          k.destroyed = true;
        d.destroyed = true;
        objects.Remove(d);
      }
      g.transform.SetParent(null);
    }

    internal static void Load(object scene) { pendingScene = scene; }

    static void LoadNow()
    {
      object scene = pendingScene;
      pendingScene = null;
      string name = scene as string;
      if (scene is int index)
      {
        if (index < 0 || index >= buildScenes.Count)
        {
          Debug.LogError("Scene with build index " + index + " couldn't be loaded");
          return;
        }
        name = buildScenes[index];
      }
      foreach (GameObject g in Scene().Where(g => g.transform.parent == null && !g.kept))
        Kill(g);
      routines.RemoveAll(c => c.owner == null);
      SceneManager.Set(name);
      sceneBuilder?.Invoke(name);
      SceneManager.Loaded();
    }

    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
    {
      GameObject source = original as GameObject ?? ((Component)original).gameObject;
      var map = new Dictionary<Object, Object>();
      GameObject copy = Copy(source, null, map);
      copy.objectName = source.objectName + "(Clone)";
      if (position.HasValue)
        copy.transform.position = position.Value;
      if (rotation.HasValue)
        copy.transform.rotation = rotation.Value;
      foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
        foreach (FieldInfo f in Fields(pair.Key.GetType()))
        {
          // Values are copied by reference, so a public list or array ends up shared by original
          // and copy, unlike Unity, which gives the copy its own.
          object value = f.GetValue(pair.Key);
          if (value is Object o && o != null && map.TryGetValue(o, out Object mapped))
            value = mapped;
          f.SetValue(pair.Value, value);
        }
      foreach (GameObject g in Tree(copy).Where(g => g.activeInHierarchy).ToList())
        foreach (Component c in g.components.ToList())
          Wake(c);
      return original is GameObject ? copy : map[original];
    }

    static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
    {
      var g = new GameObject(source.objectName) { tag = source.tag, layer = source.layer, activeSelf_ = source.activeSelf_ };
      map[source] = g;
      map[source.transform] = g.transform;
      if (parent != null)
        g.transform.SetParent(parent, false);
      g.transform.localPosition = source.transform.localPosition;
      g.transform.localRotation = source.transform.localRotation;
      g.transform.localScale = source.transform.localScale;
      foreach (Component c in source.components.Where(c => !(c is Transform)))
      {
        var n = (Component)Activator.CreateInstance(c.GetType(), true);
        n.gameObject = g;
        g.components.Add(n);
        map[c] = n;
      }
      foreach (Transform child in source.transform.children)
        Copy(child.gameObject, g.transform, map);
      return g;
    }

    /// <summary>Public fields of game scripts; every field of the engine's own components, bar its bookkeeping.</summary>
    static IEnumerable<FieldInfo> Fields(Type type)
    {
      // Private fields marked SerializeField are not copied, unlike Unity, which copies them;
      // public fields of any type are copied, even those Unity would not serialize.
      for (Type t = type; t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          if ((f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
            yield return f;
    }
  }
}
