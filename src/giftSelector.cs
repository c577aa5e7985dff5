using UnityEngine;

public class giftSelector : MonoBehaviour {
    void Start() {
        // Trial builds keep the top gift and rate buttons; full builds keep the bottom ones.
        if (TrialManager.IsTrial()) {
            // Find only sees active objects by exact name, so a renamed or inactive button stays.
            GameObject button = GameObject.Find("buttonGiftBottom");
            if (button != null) {
                Object.DestroyObject(button.gameObject);
            }
            GameObject button2 = GameObject.Find("buttonRateMyAppBottom");
            if (button2 != null) {
                Object.DestroyObject(button2.gameObject);
            }
        } else {
            GameObject button = GameObject.Find("buttonGift");
            if (button != null) {
                Object.DestroyObject(button.gameObject);
            }
            GameObject button2 = GameObject.Find("buttonRateMyApp");
            if (button2 != null) {
                Object.DestroyObject(button2.gameObject);
            }
        }
    }
}
