using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Sits on the hole's parent and finishes the level once the stopper has caught a ball.
/// </summary>
public class LunkaScript : MonoBehaviour
{
  public float loadDelay = 1f;

  public void MyEnable(bool a_value)
  {
    foreach (LunkaHole hole in GetComponentsInChildren<LunkaHole>())
    {
      hole.myEnable = a_value;
    }
  }

  public IEnumerator LoadScene()
  {
    yield return new WaitForSeconds(loadDelay);
    // The level is complete: the next scene in build order follows.
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
  }
}
