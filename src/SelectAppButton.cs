using UnityEngine;
using System.Collections;

public class SelectAppButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	/// <summary>
	/// Timed event lasting while this object is enabled.
	/// </summary>
	void OnEnable(){	
		Flurry.logEvent("ReadRemoveAdsFree",true);
	}
	
	void OnDisable(){	
		Flurry.endTimedEvent("ReadRemoveAdsFree");

	}
	
	public void OnButtonPressed(){
		
		AlphaManager manager = (AlphaManager) FindObjectOfType(typeof(AlphaManager));		
		if (manager != null) {
			manager.SendMessage ("FadeOut");
			StartCoroutine(LoadScene());
		}
		else
			Application.LoadLevel("MainMenu");
		
		
		// Set before Check so the check loop repeats up to 100 times.
		RemoveAdsChecker.checkAgain = 100;
		RemoveAdsChecker.Instance.Check();
		

		Flurry.logEvent("RemoveAdsFree",false);
	}
	
	/// <summary>
	/// Gives the fade 0.5 s before the scene changes.
	/// </summary>
	public IEnumerator LoadScene(){
		yield return new WaitForSeconds (0.5f);
		AlphaManager manager = (AlphaManager) FindObjectOfType(typeof(AlphaManager));		
		if (manager != null) {
			manager.SendMessage ("FadeOff");
		}
		Application.LoadLevel("MainMenu");
	}
	
	
}
