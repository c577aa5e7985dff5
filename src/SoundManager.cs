using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name, from Resources/Sounds. Made on first use and kept across
/// scenes.
/// </summary>
public class SoundManager : MonoBehaviour
{
  private static SoundManager instance;
  public bool soundEnabled = true;

  public static SoundManager GetInstance()
  {
    if (instance == null)
    {
      GameObject go = new GameObject("SoundManager");
      instance = go.AddComponent<SoundManager>();
      DontDestroyOnLoad(go);
    }
    return instance;
  }

  public static AudioSource PlayAudio(string a_name)
  {
    return PlayAudio(a_name, 1f);
  }

  /// <summary>
  /// Returns null when sound is off, so callers check before changing the source.
  /// </summary>
  public static AudioSource PlayAudio(string a_name, float a_volume)
  {
    if (!GetInstance().soundEnabled)
      return null;
    AudioSource source = Play(instance.gameObject, a_name, a_volume);
    if (source != null)
      Destroy(source, source.clip.length);
    return source;
  }

  /// <summary>
  /// The sound gets an object of its own name, so a caller can find it while it plays.
  /// </summary>
  public static void PlayAudioAsObject(string a_name)
  {
    if (!GetInstance().soundEnabled)
      return;
    GameObject go = new GameObject(a_name);
    AudioSource source = Play(go, a_name, 1f);
    Destroy(go, source != null ? source.clip.length : 0f);
  }

  private static AudioSource Play(GameObject a_owner, string a_name, float a_volume)
  {
    AudioClip clip = Resources.Load("Sounds/" + a_name, typeof(AudioClip)) as AudioClip;
    if (clip == null)
    {
      Debug.LogError("Sound " + a_name + " not found.");
      return null;
    }
    AudioSource source = a_owner.AddComponent<AudioSource>();
    source.clip = clip;
    source.volume = a_volume;
    source.Play();
    return source;
  }
}
