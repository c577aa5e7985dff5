/*
 * At start, destroys its own game object unless TrialManager.needToShowAd is true.
 */
using UnityEngine;

public class welcomeMessage : MonoBehaviour {
    public tk2dTextMesh text;
	// Use this for initialization
	void Start () {
        if (!TrialManager.needToShowAd) {
            Object.DestroyObject(gameObject);
            return;
        }
    }
}
