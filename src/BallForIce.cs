/*
 * Destroys its own object once it has existed for more than 0.4 seconds.
 */
using UnityEngine;

public class BallForIce : MonoBehaviour 
{
  private float time = 0;
  private void Start()
  {

  }

  private void Update()
  {
    time += Time.deltaTime;
    if (time > 0.4f)
      DestroyObject(gameObject);
  }
}
