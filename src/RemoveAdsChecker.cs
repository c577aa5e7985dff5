using System;
using UnityEngine;
using System.Collections;

public class RemoveAdsChecker : MonoBehaviour {

	private static RemoveAdsChecker instance = null;
	
	public static int checkAgain = 0;
	
	public static RemoveAdsChecker Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<RemoveAdsChecker>();
				if (instance == null)
				{
					GameObject container = new GameObject("RemoveAdsChecker");					
					instance = container.AddComponent(typeof(RemoveAdsChecker)) as RemoveAdsChecker;
				}
				
			}				
			
			return instance;
		}
	}
	
	/// <summary>
	/// Keeps the object across scenes and runs the first check after 1 s.
	/// </summary>
	void Start () {
		DontDestroyOnLoad(gameObject);
		Invoke("Check",1f);
	}
	
	public void Check () {
		
		if(string.IsNullOrEmpty(getId()))
			return;
		StartCoroutine(coCheckRepeat());
	}
	
	/// <summary>
	/// Runs at least once; each pass lowers checkAgain, and a found unlock sets it to 0 to stop.
	/// </summary>
	IEnumerator coCheckRepeat(){
		do{
			Debug.Log("check "+checkAgain);
			yield return StartCoroutine(coCheck());
			--checkAgain;
		}
		while(checkAgain > 0);
	}
	
	IEnumerator coCheck(){
		string url = "http://unlock-service.example/isTemporarilyUnlocked?id="+getId();
		
		WWW www = new WWW (url);
		
		yield return www;
		
		if(www.error != null){
			Debug.LogError(www.error + " for id "+getId());
		}
		else{
			Debug.Log(www.text + " for id "+getId());
			if(ParseResponce(www.text))
			{
				checkAgain = 0;
				var rafb = FindObjectOfType<RemoveAdsFreeButton>();
				if(rafb != null)
				{
					rafb.Check();
				}
			}
		}       
		// Each request is followed by 100 s, so checkAgain = 100 polls for about 10,000 s.
		yield return new WaitForSeconds(100);		
	}
	
	/// <summary>
	/// Unlock time plus 32 hours must lie ahead; e.g. unlocked 20 h ago leaves 12 h, moving
	/// nextShowTime 43,200 s ahead.
	/// </summary>
	bool ParseResponce(string a_text){
		if(a_text.Contains("User not found.")){
			Debug.Log(a_text);
			return false;
		}
		try{
			DateTime dt = DateTime.Parse(a_text);
			dt = dt.AddHours(32);
			DateTime dtNow = DateTime.UtcNow;
			if(dt > dtNow)
			{
				
				TimeSpan diff = dt - dtNow;
				float delay = (float)diff.TotalSeconds;
				ChartBoostShow.nextShowTime = Time.realtimeSinceStartup + delay;
				Debug.LogError(delay.ToString());
				return true;
			}
		}
		catch{
			Debug.Log("Error parse date: " + a_text);
		}
		return false;
	}

	public static string getId(){
		return string.Empty;
	}
}
