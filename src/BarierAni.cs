/*
 * Rocks an object about z with iTween, starting the same turn again after delay seconds each time
 * one ends, with its sound delayed to match.
 */
using UnityEngine;

public class BarierAni : MonoBehaviour
{
  private float angle;
  public float speed = 100f;
  public float delay = 1f;
  public float rotationAngle = 0.25f;

  private void Start()
  {
    // Start angle kept so OnTweenComplete can remove drift.
    angle = transform.rotation.eulerAngles.z;
    // RotateBy counts in whole turns, so 0.25 is a quarter turn.
    iTween.RotateBy(gameObject, iTween.Hash("z", rotationAngle, "easeType", "easeInOutCubic", "delay", delay,
      "speed", speed, "oncomplete", "OnTweenComplete"));
    if ((this.GetComponent<AudioSource>() != null))
    {
      // Play's delay is in samples, so frequency times delay lines the sound up with the delayed
      // turn; 44100 Hz and 1 s gives 44100.
      this.GetComponent<AudioSource>().Play((ulong)(GetComponent<AudioSource>().clip.frequency * delay));
    }
  }

  private void OnTweenComplete()
  {
    float currentAngle = transform.rotation.eulerAngles.z;
    // Snaps back to the start angle when within 1 degree either way round, removing accumulated error.
    if (Mathf.Abs(Mathf.DeltaAngle(currentAngle, angle)) < 1.0f)
    {
      this.transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
    // Later turns use a sine ease; the first uses a cubic one.
    iTween.RotateBy(gameObject, iTween.Hash("z", rotationAngle, "easeType", "easeInOutSine", "delay", delay,
      "speed", speed, "oncomplete", "OnTweenComplete"));
    if ((this.GetComponent<AudioSource>() != null))
    {
      this.GetComponent<AudioSource>().Play((ulong)(GetComponent<AudioSource>().clip.frequency * delay));
    }
  }

  private void Update()
  {
  }
}
