using UnityEngine;

public class testTrial : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Kept only in trial builds; full builds remove it at load.
        if (!TrialManager.IsTrial()) {
            Object.DestroyObject(gameObject);
        }
	}
	
    void Start() {
    }
	// Update is called once per frame
	void Update () {
	
	}
}
