using UnityEngine;

public class RemoveAdsFreeButton : MonoBehaviour {
	public static bool useRemoveAdsFree = true;
	void Awake(){
		// Runs first so a remote useRemoveAdsFree value is in place before it is checked.
		Kea.RemoteControl.LoadSequreParams (this);
		if (!TrialManager.IsNeedToShowAds ()) {
			DestroyObject(this.gameObject);
		}
		if (!useRemoveAdsFree) {
			DestroyObject(this.gameObject);
		}
		
		
		if(string.IsNullOrEmpty(RemoveAdsChecker.getId()))
		{
			DestroyObject(this.gameObject);
		}
	}

	
	void Start () {
		Check();
	}
	
	public void Check () {
		// Removed once more than 500 s remain before nextShowTime.
		if(ChartBoostShow.nextShowTime - Time.realtimeSinceStartup > 500)
		{
			transform.parent = null;
			DestroyObject(gameObject);
		}
	}
	
}
