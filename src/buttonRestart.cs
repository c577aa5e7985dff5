using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restarts the level, unless a captured ball has disabled it.
/// </summary>
public class buttonRestart : MonoBehaviour {
	private bool disabled;

	void SetDisabled() {
		disabled = true;
	}

	void OnButtonPressed() {
		if (disabled)
			return;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	void OnButtonPressed2() {
		OnButtonPressed();
	}
}
