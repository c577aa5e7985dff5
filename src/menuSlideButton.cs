/*
 * Moves the linked slider by sending OnEnded a horizontal vector of length dir.
 */
using UnityEngine;

public class menuSlideButton : MonoBehaviour {
	public sliderSelectStage slider;
	public float dir = 5;
	void OnButtonPressed () {
		slider.OnEnded(new Vector2(dir,0));
	}
}
