// The host's part for one level: builds in code what the level's scene would hold, as Unity would
// load it, then runs the engine loop and prints what the scene holds each second of game time.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
  public static void Main()
  {
    // Positions in this list are the build indices that LoadNow looks names up by, so index 2
    // names Level2.
    Engine.buildScenes.AddRange(new[] { "MainMenu", "Level1", "Level2" });
    Engine.Reset("Level1");
    string loaded = null;
    // loaded stays null until a scene finishes loading, and the loop below stops as soon as it is
    // set.
    SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;

    var camera = new GameObject("Main Camera");
    camera.AddComponent<CameraScript>().fadeTexture = new Texture2D(1, 1);

    var lives = new GameObject("Lives");
    Sprite(lives, Enumerable.Range(0, 4).Select(i => "Lives" + i));
    lives.AddComponent<Lives>();

    var restart = new GameObject("buttonRestart") { tag = "Button" };
    restart.AddComponent<buttonRestart>();

    // An asset takes no engine calls and no search finds it, so only the cannon's copies of this
    // ball act; Copy does not carry the asset flag over to them.
    GameObject ball = Engine.Prefab("Yadro");
    ball.tag = "Ball";
    ball.AddComponent<Rigidbody>();
    ball.AddComponent<SphereCollider>().radius = 25f;
    ball.AddComponent<AudioSource>();
    // One hundred frame names, ball-000 to ball-099, the three-digit format keeping them in step
    // with their index.
    Sprite(ball, Enumerable.Range(0, 100).Select(i => "ball-" + i.ToString("000")));
    ball.AddComponent<Ball>();

    var cannon = new GameObject("Cannon");
    Child("YadroPoint", cannon).transform.localPosition = new Vector3(0f, 60f, 0f);
    Child("CannonTrigger", cannon).AddComponent<CannonTrigger>();
    cannon.transform.Find("CannonTrigger").gameObject.AddComponent<SphereCollider>().isTrigger = true;
    cannon.transform.Find("CannonTrigger").GetComponent<SphereCollider>().radius = 80f;
    cannon.AddComponent<SphereCollider>().radius = 40f;
    cannon.AddComponent<Cannon>().thePrefab = ball;

    var lunka = new GameObject("Lunka");
    lunka.transform.position = new Vector3(0f, 1000f, 1f);
    lunka.AddComponent<LunkaScript>();
    GameObject hole = Child("LunkaHole", lunka);
    hole.AddComponent<SphereCollider>().isTrigger = true;
    hole.GetComponent<SphereCollider>().radius = 80f;
    hole.AddComponent<LunkaHole>();
    GameObject stopper = Child("LunkaHoleStopper", lunka);
    stopper.AddComponent<SphereCollider>().isTrigger = true;
    stopper.GetComponent<SphereCollider>().radius = 10f;
    stopper.AddComponent<LunkaHoleStopper>().factor = 0.5f;

    bool pressed = false;
    // At most 30 rounds of one simulated second each; a scene load ends the loop early.
    for (int second = 1; second <= 30 && loaded == null; second++)
    {
      // With 0.02 s frames Run stops half a frame short of the second, which makes each call
      // exactly 50 steps despite float rounding.
      Engine.Run(1f);
      // Search by tag skips the prefab asset, so only live balls are checked, and pressed limits
      // the test to a single press.
      if (!pressed && GameObject.FindGameObjectsWithTag("Ball").Any(b => b.layer == LayerMask.NameToLayer("HolePhysics")))
      {
        // A captured ball disables the restart button: a press now must not reload the level.
        Console.WriteLine("A ball is in the hole: pressing restart");
        restart.SendMessage("OnButtonPressed");
        // The engine loads a pending scene only at the end of a step, so one Step lets any reload
        // the press asked for reach loaded.
        Engine.Step();
        Console.WriteLine(loaded == null ? "Restart is disabled: the level did not reload" : "Restart reloaded " + loaded);
        pressed = true;
      }
      Console.WriteLine("--- " + second + " s, scene " + SceneManager.GetActiveScene().name + ", lives " + lives.GetComponent<Lives>().iLives
        + ", restart " + (GameObject.Find("buttonRestart") != null ? "present" : "gone"));
      foreach (GameObject b in GameObject.FindGameObjectsWithTag("Ball"))
        Console.WriteLine("  " + b.name + " at " + b.transform.position + " speed " + b.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1")
          + " frame " + b.GetComponent<tk2dSprite>().spriteId + " layer " + b.layer);
    }
    Console.WriteLine(loaded != null ? "Level complete: scene " + loaded + " loaded" : "Time is up");
  }

  /// <summary>
  /// With worldPositionStays false the child keeps its local coordinates, so it starts at its
  /// parent's origin and moves with it.
  /// </summary>
  static GameObject Child(string name, GameObject parent)
  {
    var go = new GameObject(name);
    go.transform.SetParent(parent.transform, false);
    return go;
  }

  static void Sprite(GameObject go, System.Collections.Generic.IEnumerable<string> names)
  {
    var sprite = go.AddComponent<tk2dSprite>();
    sprite.Collection = new tk2dSpriteCollectionData();
    sprite.Collection.spriteNames.AddRange(names);
  }
}
