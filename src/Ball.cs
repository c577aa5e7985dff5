/*
 * Runs a rolling ball. FixedUpdate adds up distance from the rigidbody's speed, damps slow balls
 * and stops the slowest. Update turns that distance into one of 80 rolling frames, turns the
 * sprite toward the velocity, drops footprints and sets the rolling volume from speed. Collisions,
 * leaving Starter, SetDead and the magnet timer clear testGameOver, so the next check in
 * IsGameOver runs once. The round then ends only when Lives.IsLive returns false and no
 * Ball-tagged object passes TestForActivity; a second later, buttonRestart receives
 * OnButtonPressed.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour
{
  /// <summary>
  /// Signed distance that picks the animation frame; it runs backward while aniDirectiron is -1.
  /// </summary>
  public float way;
  /// <summary>
  /// Unsigned distance travelled, compared with stepWay to space footprints.
  /// </summary>
  private float totalWay;
  private float oneSpriteWay;
  /// <summary>
  /// Either 1 or -1; FixedUpdate flips it when the heading turns more than 90 degrees in one step.
  /// </summary>
  public int aniDirectiron = 1;
  private Vector3 oldDirection;
  public GameObject step;
  public bool onSand;
  public GameObject sandStep;
  public bool dead;
  public bool wind;
  public bool magnited;
  private float magnitedTimer;
  private bool ballInLunka;
  /// <summary>
  /// Distance at which the next footprint is due; the huge start value holds prints back until
  /// leaving Starter sets it to the current distance.
  /// </summary>
  private float stepWay = 1000000f;
  private float stepLenght = 30f;
  /// <summary>
  /// Opacity of the next print, lowered by 0.1 per print, so prints off sand fade out over about
  /// ten.
  /// </summary>
  private float stepAlpha = 1f;
  private float soundFactor = 1f;
  /// <summary>
  /// While true, IsGameOver returns at once; it is cleared only by events after which a fresh check
  /// makes sense.
  /// </summary>
  private bool testGameOver = true;
  public bool soundEnabled = true;
  private Rigidbody _rigidbody;
  private tk2dSprite sprite;
  /// <summary>
  /// Sprite ids for ball-000 to ball-099, looked up once in Start so Update works from ids alone.
  /// </summary>
  private int[] lookupId = new int[100];


  void Awake()
  {
    // With a 0.02 s physics step the mass becomes 20 times its set value.
    GetComponent<Rigidbody>().mass *= PhysicsMod();
  }

  public static float PhysicsMod()
  {
    return Time.fixedDeltaTime / 0.001f;
  }

  void Start()
  {
    oneSpriteWay = 3.2986724f;
    oldDirection = GetComponent<Rigidbody>().velocity;
    // Starting 50000 frame lengths up keeps way positive through that much backward travel, so the
    // frame index stays non-negative.
    way = oneSpriteWay * 50000.0f;

    soundEnabled = SoundManager.GetInstance().soundEnabled;
    if (!soundEnabled)
    {
      GetComponent<AudioSource>().volume = 0f;
    }

    sprite = GetComponent<tk2dSprite>();
    for (int i = 0; i < 100; i++)
    {
      string spriteName = "ball-" + i.ToString("000");
      lookupId[i] = sprite.GetSpriteIdByName(spriteName);
    }
    _rigidbody = GetComponent<Rigidbody>();
  }

  /// <summary>
  /// On sand, prints use the sand prefab at full opacity every 60 units, and rolling volume drops
  /// to a quarter. Leaving sand zeroes stepAlpha, so no more prints appear.
  /// </summary>
  public void SetOnSand(bool value)
  {
    onSand = value;
    if (onSand)
    {
      step = sandStep;
      stepAlpha = 1f;
      stepLenght = 60f;
      soundFactor = 0.25f;
    }
    else
    {
      if (soundEnabled)
      {
        GetComponent<AudioSource>().volume *= 5f;
      }
      stepAlpha = 0f;
      soundFactor = 1f;
    }
  }

  private void DoStep()
  {
    // On sand every print is opaque, so the fade below never ends them there.
    if (onSand)
      stepAlpha = 1f;

    // A print is due once totalWay passes stepWay; the next is then scheduled stepLenght further
    // on.
    if ((stepAlpha > 0f) && (totalWay > stepWay))
    {
      stepWay = totalWay + stepLenght;
      if (step != null)
      {
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        // Heading of the velocity, turned by half a turn when aniDirectiron is -1; the print's up
        // axis points along it.
        float angle = Mathf.Atan2(velocity.y * aniDirectiron, velocity.x * aniDirectiron);
        GameObject footprint = (GameObject)Instantiate(step, transform.position + new Vector3(0f, 0f, 4.5f),
          Quaternion.AngleAxis(Mathf.Rad2Deg * angle - 90f, Vector3.forward));
        var footprintSprite = footprint.GetComponentInChildren<tk2dSprite>();
        if (footprintSprite != null)
        {
          footprintSprite.color = new Color(1f, 1f, 1f, stepAlpha);
        }
      }
      stepAlpha -= 0.1f;
    }
  }

  private void Update()
  {
    // Cycles through ids 1 to 80; for example, way 330 gives frame 100, and 100 % 80 + 1 = 21.
    int animationFrame = (int)(way / oneSpriteWay);
    int id = (animationFrame % 80) + 1;

    // The first check comes after 14 seconds, then one every 1.5 seconds, because the timer is
    // wound back to about 12.5, which also keeps TestForActivity reporting it inactive.
    if (magnited)
    {
      magnitedTimer += Time.deltaTime;
      if (magnitedTimer > 14f)
      {
        testGameOver = false;
        IsGameOver();
        magnitedTimer -= 1.5f;
      }
    }

    DoStep();
    // Caps speed at 1400, the same figure that scales volume to the range 0 to 1.
    if (GetComponent<Rigidbody>().velocity.magnitude > 1400.0f)
      GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 1400.0f;

    if (GetComponent<Rigidbody>().velocity.magnitude > 10.0f)
    {
      sprite.spriteId = lookupId[id];

      Vector3 velocity = GetComponent<Rigidbody>().velocity;
      float angle = Mathf.Atan2(velocity.y * aniDirectiron, velocity.x * aniDirectiron);

      // a2 is the largest turn allowed this frame, 6000 divided by speed. At speed 600 that allows
      // 10 degrees, so a 40 degree gap gives a Lerp fraction of 0.25.
      float a1 = Quaternion.Angle(transform.rotation, Quaternion.AngleAxis(Mathf.Rad2Deg * angle - 90.0f, Vector3.forward));
      float a2 = 6000.0f / velocity.magnitude;
      float v = 1f;
      if (a1 > a2)
        v = a2 / a1;

      // While parented, the ball copies the parent's rotation instead.
      if (transform.parent == null)
      {
        transform.rotation = Quaternion.Lerp(transform.rotation,
          Quaternion.AngleAxis(Mathf.Rad2Deg * angle - 90.0f, Vector3.forward), v);
      }
      else
      {
        transform.rotation = transform.parent.rotation;
      }
    }

    // After BallInLunka, a moving ball outside the HolePhysics layer is pushed back up to speed 50
    // whenever it drops below that.
    if (ballInLunka)
    {
      if ((transform.GetComponent<Rigidbody>().velocity.magnitude < 50.0f)
        && (gameObject.layer != LayerMask.NameToLayer("HolePhysics")))
      {
        transform.GetComponent<Rigidbody>().velocity = transform.GetComponent<Rigidbody>().velocity.normalized * 50.0f;
      }
    }

    if (soundEnabled && GetComponent<AudioSource>().clip != null)
    {
      float speed = _rigidbody.velocity.magnitude;
      // At speed 700, volume is half of soundFactor.
      GetComponent<AudioSource>().volume = (speed / 1400.0f) * soundFactor;
    };
  }

  void SetWind(bool a_value)
  {
    wind = a_value;
  }

  void FixedUpdate()
  {
    if (dead)
      return;

    float magnitude = _rigidbody.velocity.magnitude;
    // way takes the sign of aniDirectiron so frames run backward after a reversal, while totalWay
    // only grows.
    way += (magnitude * Time.fixedDeltaTime * aniDirectiron);
    totalWay += (magnitude * Time.fixedDeltaTime);

    // Without wind or magnet, a ball under speed 100 is multiplied by 0.999 once per millisecond
    // of step: 20 times at 0.02 s, losing about 2%. Under 30 it stops dead and a game-over check
    // runs.
    if (!wind && !magnited)
    {
      if (magnitude < 100.0f)
      {
        var steps = (int)Mathf.Ceil(Time.fixedDeltaTime / 0.001f);
        for (int i = 0; i < steps; i++)
        {
          _rigidbody.velocity = _rigidbody.velocity * 0.999f;
        }
      }

      if (magnitude < 30.0f)
      {
        GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity * 0f;
        IsGameOver();
      }
    }


    float a0 = Mathf.Atan2((_rigidbody.velocity.y), (_rigidbody.velocity.x));
    float a1 = Mathf.Atan2((oldDirection.y), (oldDirection.x));

    // A turn of more than 90 degrees since the last step counts as a bounce back and reverses the
    // animation.
    if (Quaternion.Angle(Quaternion.AngleAxis(Mathf.Rad2Deg * a0 - 90, Vector3.forward),
      Quaternion.AngleAxis(Mathf.Rad2Deg * a1 - 90, Vector3.forward)) > 90)
    {
      aniDirectiron *= -1;
    }

    oldDirection = _rigidbody.velocity;
  }

  /// <summary>
  /// Leaving Starter makes the ball solid, starts footprints from here and arms the game-over
  /// check.
  /// </summary>
  private void OnTriggerExit(Collider other)
  {
    if (other.gameObject.name == "Starter")
    {
      GetComponent<SphereCollider>().isTrigger = false;
      stepWay = totalWay;
      testGameOver = false;
    }
  }

  void OnCollisionEnter(Collision other)
  {
    float magnitude = GetComponent<Rigidbody>().velocity.magnitude;

    PlaySound(magnitude / 1400f);

    // The click plays only when no object named BallHitBallSound is found.
    if (other.gameObject.name.StartsWith("Ball"))
    {
      GameObject go = GameObject.Find("BallHitBallSound");
      if (go == null)
      {
        SoundManager.PlayAudioAsObject("BallHitBallSound");
      }
    }

    if (other.gameObject.name.StartsWith("WoodenHit"))
    {
      SoundManager.PlayAudio("BallHitWood");
    }

    testGameOver = false;
  }

  void PlaySound(float a_volume)
  {
    GetComponent<AudioSource>().Stop();
    if (soundEnabled)
    {
      GetComponent<AudioSource>().volume = a_volume * soundFactor;
      // Pitch varies randomly by up to 12.5% either way.
      GetComponent<AudioSource>().pitch = 1f + (UnityEngine.Random.value - 0.5f) * 0.25f;
      GetComponent<AudioSource>().Play();
    }
  }

  private void IsGameOver()
  {
    // Setting the flag first makes repeated calls return early until something clears it again.
    if (testGameOver)
      return;
    testGameOver = true;
    GameObject go = GameObject.Find("Lives");
    if (go != null)
    {
      var l = go.GetComponent<Lives>();
      if (l != null)
      {
        if (!l.IsLive())
        {
          bool anyBallActive = false;
          // Every Ball-tagged object is tested, this one included.
          GameObject[] objects = GameObject.FindGameObjectsWithTag("Ball");
          foreach (var g in objects)
          {
            var b = g.GetComponent<Ball>();
            if (b != null)
            {
              if (b.TestForActivity())
              {
                anyBallActive = true;
              }
            }
          }

          if (anyBallActive == false)
            StartCoroutine(GameOver());
        }
      }
    }
  }

  /// <summary>
  /// Marks the ball dead, skips the testGameOver gate and sends OnButtonPressed2 to buttonRestart
  /// at once, without the one-second wait.
  /// </summary>
  private void IsGameOverAfterCannonShoot()
  {
    dead = true;
    GameObject go = GameObject.Find("Lives");
    if (go != null)
    {
      var l = go.GetComponent<Lives>();
      if (l != null)
      {
        if (!l.IsLive())
        {
          bool anyBallActive = false;
          GameObject[] objects = GameObject.FindGameObjectsWithTag("Ball");
          foreach (var g in objects)
          {
            var b = g.GetComponent<Ball>();
            if (b != null)
            {
              if (b.TestForActivity())
              {
                anyBallActive = true;
              }
            }
          }

          if (anyBallActive == false)
          {
            GameObject btn = GameObject.Find("buttonRestart");
            if (btn != null)
            {
              btn.SendMessage("OnButtonPressed2");
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// A magnetised ball counts as active only while its timer is under 12, whatever its speed. Any
  /// other ball is active at speed 10 or more if it is not dead.
  /// </summary>
  public bool TestForActivity()
  {
    float magnitude = GetComponent<Rigidbody>().velocity.magnitude;
    if (magnited)
    {
      if (magnitedTimer < 12f)
      {
        return true;
      }

      return false;
    }

    if (magnitude < 10f)
      {
      return false;
    }

    if (dead)
    {
      return false;
    }
    return true;
  }

  public IEnumerator GameOver()
  {
    yield return new WaitForSeconds(1f);
    GameObject go = GameObject.Find("buttonRestart");
    if (go != null)
    {
      go.SendMessage("OnButtonPressed");
    }
  }

  void StopSound()
  {
    GetComponent<AudioSource>().Stop();
    GetComponent<AudioSource>().clip = null;
  }

  void SoundVolume(float a_value)
  {
    if (soundEnabled)
    {
      GetComponent<AudioSource>().volume = a_value;
    }
  }

  /// <summary>
  /// Shrinks the sprite toward 0.85 scale at 1 per second, fades it out at 2 per second, freezes
  /// the body, destroys it after 2 seconds and then runs the game-over check.
  /// </summary>
  void SetDead()
  {
    if (dead)
      return;
    // The new name no longer starts with Ball, so other balls hitting it play no ball-ball click.
    name = "DeadBall";
    gameObject.layer = LayerMask.NameToLayer("HolePhysics");
    tk2dSprite sprite2D = gameObject.GetComponent<tk2dSprite>();

    if (sprite2D != null)
    {
      sprite2D.SetScale(0.85f, -1f);
      sprite2D.SetAlpha(0.0f, -2f);
    }

    GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity * 0f;
    GetComponent<Rigidbody>().isKinematic = true;
    dead = true;
    StopSound();
    Destroy(gameObject, 2f);
    testGameOver = false;
    IsGameOver();
  }

  void BallInLunka()
  {
    ballInLunka = true;
  }
}
