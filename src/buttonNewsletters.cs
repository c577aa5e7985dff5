using UnityEngine;

public class buttonNewsletters : MonoBehaviour {
	// Use this for initialization
	void Start () {
    }

    // Update is called once per frame
    void Update() {
    }
	void OnButtonPressed() {
        // An empty array, not null, comes back when no Profile exists.
        GameObject[] go = GameObject.FindGameObjectsWithTag("Profile");
        if (go.Length > 0) {
        } else {
        }
	}
}
