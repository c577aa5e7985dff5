/*
 * Drives a level through the engine's frames and checks its rules: the cannon shot into the hole
 * and the next level, the speed cap, rolling frames, friction, lives and restarts, the dead ball,
 * sand and magnet, and the camera fade. Each test builds its objects by hand, advances time with
 * Engine.Step or Engine.Run, and asserts on object state and on the scene that sceneLoaded
 * reports.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Host
{
  /// <summary>
  /// Last scene name reported by sceneLoaded; null means nothing has loaded during this test.
  /// </summary>
  string loaded;

  public LevelTests()
  {
    Engine.buildScenes.Clear();
    Engine.buildScenes.AddRange(new[] { "MainMenu", "Level1", "Level2" });
    // Level1 sits at build index 1, between MainMenu and Level2, so a restart and a next-level
    // load are told apart by name.
    Engine.Reset("Level1");
    SceneManager.sceneLoaded += (s, m) => loaded = s.name;
  }

  static GameObject Ball(GameObject go, Vector3 velocity)
  {
    go.tag = "Ball";
    go.AddComponent<Rigidbody>().velocity = velocity;
    go.AddComponent<SphereCollider>().radius = 25f;
    go.AddComponent<AudioSource>();
    Sprite(go, Enumerable.Range(0, 100).Select(i => "ball-" + i.ToString("000")).ToArray());
    go.AddComponent<Ball>();
    return go;
  }

  static GameObject Trigger(string name, Vector3 at, float radius, Transform parent = null)
  {
    GameObject go = Make(name, parent);
    go.transform.position = at;
    SphereCollider c = go.AddComponent<SphereCollider>();
    c.radius = radius;
    c.isTrigger = true;
    return go;
  }

  [Fact]
  public void CannonBallIsCapturedAndNextSceneLoads()
  {
    Make("buttonRestart", null, typeof(buttonRestart)).tag = "Button";
    GameObject cannon = Make("Cannon");
    Make("YadroPoint", cannon.transform).transform.localPosition = new Vector3(0f, 60f, -1f);
    cannon.AddComponent<SphereCollider>().radius = 40f;
    cannon.AddComponent<Cannon>().thePrefab = Ball(Engine.Prefab("Yadro"), Vector3.zero);
    GameObject lunka = Make("Lunka", null, typeof(LunkaScript));
    lunka.transform.position = new Vector3(0f, 1000f, 0f);
    Trigger("LunkaHole", lunka.transform.position, 80f, lunka.transform).AddComponent<LunkaHole>();
    Trigger("Stopper", lunka.transform.position, 10f, lunka.transform).AddComponent<LunkaHoleStopper>().factor = 0.5f;

    // Within 2.5 s the cannon's clone of the Yadro prefab must reach the hole and be moved to the
    // HolePhysics layer.
    Engine.Run(2.5f);
    GameObject ball = GameObject.Find("Yadro(Clone)");
    Assert.Equal(LayerMask.NameToLayer("HolePhysics"), ball.layer);
    // Restart pressed after the capture must not reload: nothing loads on the next frame, and
    // after 1.5 s Level2 is loaded.
    GameObject.Find("buttonRestart").SendMessage("OnButtonPressed");
    Engine.Step();
    Assert.Null(loaded);
    Engine.Run(1.5f);
    Assert.Equal("Level2", loaded);
  }

  [Fact]
  public void BallRollsWithFramesSpeedCapAndFriction()
  {
    GameObject ball = Ball(Make("Ball"), new Vector3(2000f, 0f, 0f));
    Rigidbody body = ball.GetComponent<Rigidbody>();
    tk2dSprite sprite = ball.GetComponent<tk2dSprite>();
    Engine.Step();
    // A launch speed of 2000 is cut to 1400 in the first frame.
    Assert.Equal(1400f, body.velocity.magnitude, 1);
    Assert.InRange(ball.transform.rotation.eulerAngles.z, 355f, 357f);
    int frame = sprite.spriteId;
    Engine.Step();
    Assert.Equal(frame + 8, sprite.spriteId);
    body.velocity = new Vector3(90f, 0f, 0f);
    Engine.Run(0.5f);
    // Friction brings 90 down to about 54 to 55 in half a second, and to a full stop within the
    // next second.
    Assert.InRange(body.velocity.magnitude, 54f, 55f);
    Engine.Run(1f);
    Assert.Equal(0f, body.velocity.magnitude);
  }

  [Fact]
  public void LivesRunOutAndAStoppedBallRestarts()
  {
    Make("buttonRestart", null, typeof(buttonRestart));
    GameObject livesGo = Make("Lives");
    tk2dSprite sprite = Sprite(livesGo, "Lives0", "Lives1", "Lives2", "Lives3");
    Lives lives = livesGo.AddComponent<Lives>();
    // With sprites Lives0 to Lives3, one loss shows Lives2; the third loss returns false, and
    // further losses keep spriteId at 0.
    Assert.True(lives.DecLives());
    Assert.Equal(2, sprite.spriteId);
    Assert.True(lives.DecLives());
    Assert.False(lives.DecLives());
    Assert.False(lives.DecLives());
    Assert.Equal(0, sprite.spriteId);

    Trigger("Starter", Vector3.zero, 30f);
    Ball(Make("Ball"), new Vector3(90f, 0f, 0f));
    // A slow ball that comes to rest does not reload at once: nothing loads within 2 s, and Level1
    // is reloaded by 3.5 s.
    Engine.Run(2f);
    Assert.Null(loaded);
    Engine.Run(1.5f);
    Assert.Equal("Level1", loaded);
  }

  [Fact]
  public void NoLifeAfterCannonShotRestarts()
  {
    Make("buttonRestart", null, typeof(buttonRestart));
    GameObject livesGo = Make("Lives");
    Sprite(livesGo, "Lives0", "Lives1");
    Lives lives = livesGo.AddComponent<Lives>();
    lives.iLives = 1;
    // One life already reports game over, so the message after the shot reloads Level1 on the next
    // frame.
    Assert.False(lives.DecLives());
    GameObject ball = Ball(Make("Ball"), Vector3.zero);
    Engine.Step();
    ball.SendMessage("IsGameOverAfterCannonShoot");
    Engine.Step();
    Assert.Equal("Level1", loaded);
    Assert.DoesNotContain("no receiver", Log);
  }

  [Fact]
  public void DeadBallShrinksFadesAndGoes()
  {
    GameObject ball = Ball(Make("Ball"), new Vector3(500f, 0f, 0f));
    Engine.Step();
    ball.SendMessage("SetDead");
    // After SetDead the ball is renamed, shrinks to 0.85, fades out and stops within 1 s, and is
    // destroyed within another 1.1 s.
    Engine.Run(1f);
    Assert.Equal("DeadBall", ball.name);
    Assert.Equal(0.85f, ball.transform.localScale.x, 3);
    Assert.Equal(0f, ball.GetComponent<tk2dSprite>().color.a);
    Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
    Engine.Run(1.1f);
    Assert.True(ball == null);
  }

  [Fact]
  public void SandLeavesFootprintsAndMagnetStopsBall()
  {
    GameObject step = Engine.Prefab("Step");
    Sprite(Make("Print", step.transform));
    Trigger("Starter", Vector3.zero, 30f);
    GameObject ball = Ball(Make("Ball"), new Vector3(300f, 0f, 0f));
    ball.GetComponent<Ball>().sandStep = step;
    ball.SendMessage("SetOnSand", true);
    Engine.Run(1f);
    // Step clones are counted through the Untagged tag; a ball on sand at 300 units a second
    // leaves three to five in 1 s.
    Assert.InRange(GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Step(Clone)"), 3, 5);

    // A magnet 400 units ahead of the rolling ball must bring it to a full stop within 0.5 s.
    Make("Magnit", null, typeof(Magnit)).transform.position = new Vector3(400f, 0f, 0f);
    GameObject.Find("Magnit").AddComponent<SphereCollider>().radius = 20f;
    Engine.Run(0.5f);
    Assert.Equal(0f, ball.GetComponent<Rigidbody>().velocity.magnitude);
  }

  [Fact]
  public void CameraFadeEndsAndCallsDelegate()
  {
    CameraScript camera = Make("Camera").AddComponent<CameraScript>();
    int calls = 0;
    camera.fadeCompleteDelegate = () => calls++;
    // The opening fade ends between 3 and 3.5 s; FadeIn and FadeOut each end within 1.8 s with one
    // delegate call.
    Engine.Run(3f);
    Assert.Equal(0, calls);
    Engine.Run(0.5f);
    Assert.Equal(1, calls);
    camera.FadeIn();
    Engine.Run(1.8f);
    Assert.Equal(2, calls);
    camera.FadeOut();
    Engine.Run(1.8f);
    Assert.Equal(3, calls);
    Assert.Equal(0f, GUI.color.a);
  }
}
