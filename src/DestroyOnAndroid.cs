/*
 * Destroys its own game object as soon as it starts.
 */
using UnityEngine;

public class DestroyOnAndroid : MonoBehaviour {

    void Start()
    {
        DestroyObject(gameObject);
    }

	void Update () {

	}
}
