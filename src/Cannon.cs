/*
 * Fires a copy of thePrefab from the YadroPoint child along the cannon's local up axis every
 * fireDelay seconds. Each shot plays the Fire animation and a shoot sound at a random pitch.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
  public GameObject thePrefab;
  private float timer;
  public float nextFire;
  public float fireDelay = 2f;
  private float power = 1000000f;

  private void Start()
  {
    // A zero first-shot time becomes a random one under 2 seconds, so default cannons do not fire
    // in step.
    if (nextFire == 0.0f)
      nextFire = UnityEngine.Random.value * 2 ;
  }

  private void Update()
  {
    timer += Time.deltaTime;
    if (timer > nextFire)
    {
      // The next shot is timed from now, so a late frame causes no catch-up shots.
      nextFire = timer + fireDelay;
      Fire();
    }
  }

  private void Fire()
  {
    Transform spawn = transform.FindChild("YadroPoint");
    Vector3 direction = transform.rotation * new Vector3(0f, 1f, 0f);
    direction.Normalize();

    Vector3 startPos = spawn.position;

    GameObject ball = (GameObject)Instantiate(thePrefab, startPos + new Vector3(0.0f, 0.0f, 1.0f), transform.rotation);
    ball.GetComponent<Rigidbody>().AddForce(direction * power);
    // The cannon and the shot ignore each other until CannonTrigger sees the shot leave.
    Physics.IgnoreCollision(transform.GetComponent<Collider>(), ball.transform.GetComponent<Collider>());

    tk2dAnimatedSprite sprite2D = GetComponent<tk2dAnimatedSprite>();
    if (sprite2D != null)
    {
      sprite2D.Play("Fire");
    }

    AudioSource s = SoundManager.PlayAudio("CannonShoot", 0.75f);
    if (s != null)
    {
      // Pitch varies by up to 25% either way.
      s.pitch = 1f + (UnityEngine.Random.value - 0.5f) * 0.5f;
    }
  }
}
