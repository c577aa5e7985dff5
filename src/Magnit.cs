using UnityEngine;

public class Magnit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision other)
    {
        // This matches on the name prefix, not the "Ball" tag. The velocity is zeroed only on
        // first contact.
        if (other.gameObject.name.StartsWith("Ball"))
        {
            other.rigidbody.velocity = Vector3.zero;
        }
    }
}
