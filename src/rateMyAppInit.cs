/*
 * At start, reads the iRaterADontAskAgain preference, where an unset key reads as 0.
 */
using UnityEngine;

public class rateMyAppInit : MonoBehaviour {
	void Start () {
        if (PlayerPrefs.GetInt("iRaterADontAskAgain") == 0) {
        }
	}
}
