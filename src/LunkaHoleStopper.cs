/*
 * While a ball stays in its trigger, scales the ball's velocity by factor on each call. Below
 * speed 20 it disables the parent's LunkaScript and starts that script's LoadScene coroutine;
 * clearing myEnabled makes this happen only once.
 */
using UnityEngine;

public class LunkaHoleStopper : MonoBehaviour {
    public bool myEnabled = true;
    public float factor = 0.999f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Ball") && myEnabled)
        {
            // With factor 0.999, a ball at speed 30 needs about 405 calls to drop below 20.
            other.GetComponent<Rigidbody>().velocity *= factor;
            if (other.GetComponent<Rigidbody>().velocity.magnitude < 20)
            {
                GameObject lunkaMask = transform.parent.gameObject; 
                LunkaScript lunkaScript = lunkaMask.GetComponent<LunkaScript>();
                lunkaScript.MyEnable(false);
                StartCoroutine(lunkaScript.LoadScene());
                myEnabled = false;
            }
        }
    }
}
