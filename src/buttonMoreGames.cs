/*
 * On a button press, finds every object tagged Profile and branches on whether any exist.
 */
using UnityEngine;

public class buttonMoreGames : MonoBehaviour {
	
	void OnButtonPressed() {
        GameObject[] go = GameObject.FindGameObjectsWithTag("Profile");
        if (go.Length > 0) {
        } else {
        }
	}
}
