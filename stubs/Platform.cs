// Stand-in for the Unity engine's services: time, application, player prefs, logging, screen, input, GUI, WWW, resources, audio, scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
  public static class Time
  {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; } = 0.02f;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float realtimeSinceStartup { get; internal set; }
  }

  public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

  public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }

  public static class Application
  {
    /// <summary>The machine's, unless a test sets it.</summary>
    public static RuntimePlatform platform { get; set; }
    public static int targetFrameRate { get; set; }
    public static List<string> openedURLs = new List<string>();
    public static bool quitRequested;
    public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

    public static SystemLanguage systemLanguage
    {
      get
      {
        string english = new CultureInfo(CultureInfo.CurrentCulture.TwoLetterISOLanguageName).EnglishName;
        return Enum.TryParse(english, out SystemLanguage l) ? l : SystemLanguage.Unknown;
      }
    }

    internal static void Reset()
    {
      platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
      openedURLs.Clear();
      quitRequested = false;
      Screen.width = 1024;
      Screen.height = 768;
      GUI.drawn.Clear();
      Social.Reset();
      Purchasing.Store.Reset();
    }

    /// <summary>
    /// The URL is only recorded and nothing opens, unlike Unity, which hands it to the system.
    /// </summary>
    public static void OpenURL(string url) { openedURLs.Add(url); }
    /// <summary>
    /// Only a flag is set and the program keeps running, unlike Unity, which ends the player.
    /// </summary>
    public static void Quit() { quitRequested = true; }
    public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
  }

  /// <summary>Kept in PlayerPrefs.json beside the program, written on every change.</summary>
  public static class PlayerPrefs
  {
    static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
    static Dictionary<string, string> prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

    static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
    public static bool HasKey(string key) { return prefs.ContainsKey(key); }
    public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out string v) ? v : defaultValue; }
    /// <summary>
    /// A value stored with SetString that parses as a number comes back here too, unlike Unity,
    /// which keeps strings and ints apart and gives the default.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
    public static void SetString(string key, string value) { prefs[key] = value; Save(); }
    public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
    public static void DeleteAll() { prefs.Clear(); Save(); }
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
  }

  public static class Screen
  {
    public static int width { get; set; } = 1024;
    public static int height { get; set; } = 768;
  }

  public enum KeyCode { Escape = 27 }

  public static class Input
  {
    /// <summary>Keys released this frame; the host adds one to simulate a key.</summary>
    public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
    public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
  }

  public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

  public class Texture2D : Object
  {
    public int width, height;
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
  }

  /// <summary>No renderer: draws are recorded in drawn.</summary>
  public static class GUI
  {
    public static List<string> drawn = new List<string>();
    public static Color color = Color.white;
    public static int depth;
    public static void DrawTexture(Rect position, Texture2D image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
    public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { drawn.Add("Texture " + color.a.ToString("F2")); }
    public static void Label(Rect position, string text) { drawn.Add(text); }
  }

  /// <summary>Reads http(s) URLs and files in the background; done without the frame loop.</summary>
  public class WWW
  {
    readonly Task<string> task;

    public WWW(string url)
    {
      if (url.StartsWith("http://") || url.StartsWith("https://"))
        task = Task.Run(async () =>
        {
          using (var client = new HttpClient())
            return await client.GetStringAsync(url);
        });
      else
        task = Task.Run(() => File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url));
    }

    /// <summary>
    /// The version is ignored and nothing is cached, so each call reads the source again.
    /// </summary>
    public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
    public bool isDone { get { return task.IsCompleted; } }
    public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
    public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
  }

  /// <summary>Assets under Resources/ beside the program: a prefab, or an asset of the asked type, from path.json.</summary>
  public static class Resources
  {
    /// <summary>
    /// Without a type the file is always built as a prefab, unlike Unity's untyped Load, which
    /// returns whatever asset lies at the path.
    /// </summary>
    public static Object Load(string path) { return Load(path, typeof(GameObject)); }

    public static Object Load(string path, Type type)
    {
      string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
      if (!File.Exists(file))
        return null;
      string json = File.ReadAllText(file);
      if (type != typeof(GameObject))
      {
        var asset = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
        asset.name = Path.GetFileName(path);
        return asset;
      }
      GameObject prefab = Engine.Prefab(Path.GetFileName(path));
      var all = new List<GameObject>();
      Build(prefab, JsonDocument.Parse(json).RootElement, all);
      foreach (Component c in all.SelectMany(g => g.components))
        foreach (FieldInfo f in c.GetType().GetFields().Where(f => typeof(Object).IsAssignableFrom(f.FieldType)))
        {
          GameObject target = all.FirstOrDefault(g => g.name == f.Name);
          if (target != null)
            f.SetValue(c, f.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(f.FieldType));
        }
      return prefab;
    }

    /// <summary>{"components": ["ClassName", ...], "children": {"name": {...}, ...}}</summary>
    static void Build(GameObject g, JsonElement e, List<GameObject> all)
    {
      all.Add(g);
      if (e.TryGetProperty("components", out JsonElement components))
        foreach (JsonElement c in components.EnumerateArray())
          g.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(c.GetString())).First(t => t != null));
      if (e.TryGetProperty("children", out JsonElement children))
        foreach (JsonProperty child in children.EnumerateObject())
        {
          var go = new GameObject(child.Name);
          go.transform.SetParent(g.transform, false);
          Build(go, child.Value, all);
        }
    }
  }

  public class AudioClip : Object
  {
    public float length = 1f;
    public int frequency = 44100;
  }

  /// <summary>No sound: playing lasts the clip's length on the engine's clock.</summary>
  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public float volume = 1f;
    public float pitch = 1f;
    float endsAt = -1f;
    public bool isPlaying { get { return clip != null && Time.time < endsAt; } }
    public void Play() { Play(0); }
    /// <summary>
    /// The delay is divided by the clip's own frequency, unlike Unity, which counts it in samples
    /// at 44100 Hz, and pitch leaves the play time unchanged here, while in Unity it speeds up or
    /// slows down playback.
    /// </summary>
    public void Play(ulong delay) { endsAt = clip == null ? -1f : Time.time + (float)delay / clip.frequency + clip.length; }
    public void Stop() { endsAt = -1f; }
  }
}

namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode { Single, Additive }

  public struct Scene
  {
    public string name;
    public int buildIndex;
  }

  public static class SceneManager
  {
    static Scene active;
    public static event Action<Scene, LoadSceneMode> sceneLoaded;
    public static Scene GetActiveScene() { return active; }
    /// <summary>At the end of the frame, as the engine does.</summary>
    public static void LoadScene(string name) { Engine.Load(name); }
    public static void LoadScene(int index) { Engine.Load(index); }
    internal static void Clear() { sceneLoaded = null; }
    internal static void Set(string name) { active = new Scene { name = name, buildIndex = Engine.buildScenes.IndexOf(name) }; }
    internal static void Loaded() { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
  }
}
