/*
 * Steers balls in its trigger toward its own centre, with a pull of 0.75 on enter, 0.25 while
 * inside and 1 on exit, while keeping each ball's speed. A ball that comes within 20 units is
 * captured: it is moved to the HolePhysics layer, the buttons are disabled, and its collisions
 * with the other balls are ignored. The ball is then moved to z −0.75 and its sprite is dimmed and
 * shrunk. From then on, each Update destroys an object named "LunkaRotateObject(Clone)" whenever
 * one is found.
 */
using UnityEngine;

public class LunkaHole : MonoBehaviour {
    private bool destroy = false;
    public bool myEnable = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (destroy == true)
        {
            GameObject others = GameObject.Find("LunkaRotateObject(Clone)");
            if (others != null)
            {
                Destroy(others);
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        CorrectDirection(other, 0.75f);
    }

    void OnTriggerStay(Collider other)
    {
        CorrectDirection(other, 0.25f);
    }

    void OnTriggerExit(Collider other)
    {
        CorrectDirection(other, 1f);
    }

    void CorrectDirection(Collider other, float power)
    {
        if (!other.gameObject.CompareTag("Ball")) return;
        if (!myEnable) return;

        // коректировка траектории

        float speed = other.GetComponent<Rigidbody>().velocity.magnitude;

        Vector3 pos = other.transform.position;

        Vector3 vec = transform.position - other.transform.position;

        other.GetComponent<Rigidbody>().velocity += vec.normalized * speed * power;

        if (speed < 100)
        {
            speed += 0.05f;
        }

        // Only the direction changes; the magnitude returns to the old speed, plus 0.05 if it was
        // below 100. Example: a ball at speed 50 leaves this step at 50.05, now turned toward the
        // centre.
        other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity.normalized * speed;

        // Ball objects with the tag keep going through this capture on every later trigger event
        // while they stay within 20 units.
        if (vec.magnitude < 20)
        {
            other.gameObject.layer = LayerMask.NameToLayer("HolePhysics");
            DisableButtons();
            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            for (int i = 0; i < balls.Length; i++)
            {
                if (balls[i] != other.gameObject)
                {
                    Physics.IgnoreCollision(balls[i].GetComponent<Collider>(), other.gameObject.GetComponent<Collider>());
                }
            }
            pos.z = -0.75f;
            other.transform.position = pos;

            tk2dSprite sprite = other.gameObject.GetComponent<tk2dSprite>();
            
            if (sprite != null)
            {
                sprite.SetLightness(0.7f, -1.5f);
                sprite.SetScale(0.85f, -1f);
            }
    
            other.isTrigger = false;

            // start delayed procedure

            destroy = true;
        }
    }

    void DisableButtons()
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SendMessage("SetDisabled");
        }
    }
}
