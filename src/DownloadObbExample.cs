using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Draws the background and, on Android, waits for the main OBB expansion file, loads it, then
/// opens scene index 1.
/// </summary>
public class DownloadObbExample : MonoBehaviour
{
	private string expPath;
	private bool alreadyLogged;
	private bool downloadStarted;
	private bool fetchStarted;

	public Texture2D background;
	
	private void log(string t){
		MonoBehaviour.print("MYLOG "+t);
	}

	private void OnGUI ()
	{
		if(background != null)
		{
			
			if(background.width > Screen.width)
			{
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width , Screen.height),background , ScaleMode.ScaleToFit);
			
		}


		// OnGUI can run several times per frame, so each one-time step below is guarded by a flag.
		if (!GooglePlayDownloader.RunningOnAndroid ())
		{
			GUI.Label (new Rect (10, 10, Screen.width - 10, 20), "Use GooglePlayDownloader only on Android device!");
			return;
		}

		expPath = GooglePlayDownloader.GetExpansionFilePath ();
		if (expPath == null)
		{
			GUI.Label (new Rect (10, 10, Screen.width - 10, 20), "External storage is not available!");
		}
		else {
			string mainObbPath = GooglePlayDownloader.GetMainOBBPath (expPath);
			// Logging and the first loadLevel start happen once; alreadyLogged is never reset.
			if (!alreadyLogged) {
				alreadyLogged = true;
				log ("expPath = " + expPath);
				if (mainObbPath != null) {
					log ("Main = " + mainObbPath);
					// Logs the main path with the expPath prefix cut off.
					log ("Main = " + mainObbPath.Substring (expPath.Length));
					if (mainObbPath != null)
						StartCoroutine (loadLevel ());
				} else {
					log ("main path in null ");
				}
			} 
			// fetchStarted keeps FetchOBB from being requested again on later OnGUI calls.
			if (mainObbPath == null && !fetchStarted) {
				fetchStarted = true;
				GooglePlayDownloader.FetchOBB ();
				StartCoroutine (loadLevel ());	
			}
		}
	}

	/// <summary>
	/// Polls every 0.2 s until the main OBB path exists; downloadStarted lets only the first
	/// coroutine to get there load it.
	/// </summary>
	protected IEnumerator loadLevel(){
		string mainPath;
		do{
		yield return new WaitForSeconds (0.2f);			
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			log("waiting mainPath "+mainPath);
		}
		while(mainPath == null);

		if (!downloadStarted) {
			downloadStarted = true;			
			string uri = "file://" + mainPath;
			log("downloading "+uri);
			WWW www = WWW.LoadFromCacheOrDownload (uri,0);
			yield return www;
			if(www.error != null){
				log ("wwww error "+www.error);
			}
			else
				Application.LoadLevel (1);
		}
	}
}
