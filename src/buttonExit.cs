/*
 * Quits the running application when OnButtonPressed is invoked on this component.
 */
using UnityEngine;

public class buttonExit : MonoBehaviour {
	void OnButtonPressed() {
		Application.Quit();
	}
}
