/*
 * At scene start, removes one pair of gift and rate buttons, choosing the pair by whether the app
 * runs as a trial.
 */
using UnityEngine;

public class giftSelector : MonoBehaviour {
    void Start() {
        // In a trial the Bottom-suffixed buttons are removed, otherwise the unsuffixed ones are.
        if (TrialManager.IsTrial()) {
            GameObject giftButton = GameObject.Find("buttonGiftBottom");
            // Find returns null when no active object has the name, so a missing button is
            // skipped.
            if (giftButton != null) {
                Object.DestroyObject(giftButton);
            }
            GameObject rateButton = GameObject.Find("buttonRateMyAppBottom");
            if (rateButton != null) {
                Object.DestroyObject(rateButton);
            }
        } else {
            GameObject giftButton = GameObject.Find("buttonGift");
            if (giftButton != null) {
                Object.DestroyObject(giftButton);
            }
            GameObject rateButton = GameObject.Find("buttonRateMyApp");
            if (rateButton != null) {
                Object.DestroyObject(rateButton);
            }
        }
    }
}
