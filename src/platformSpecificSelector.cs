/*
 * Keeps itself across scene loads. After each scene loads, it destroys the objects named for other
 * platforms: Standalone and Android on iPhone; Android and iOS on Windows or macOS players and
 * editors; Standalone and iOS on Android. Only the first object found for each name is removed.
 */
using UnityEngine;
 
 using UnityEngine.SceneManagement;
 
public class platformSpecificSelector : MonoBehaviour
{

	void Start(){
		DontDestroyOnLoad(this);	
	}
		void OnEnable()
		{
			// Pairing this with the removal in OnDisable stops a disabled selector from getting
			// load callbacks.
			SceneManager.sceneLoaded += OnLevelFinishedLoading;
		}
 
		void OnDisable()
		{
			SceneManager.sceneLoaded -= OnLevelFinishedLoading;
		}

	
		void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode){
			if(Application.platform==RuntimePlatform.IPhonePlayer){
				GameObject o=GameObject.Find("Standalone");
				if(o!=null)
				DestroyObject(o);
				
				 o=GameObject.Find("Android");
					if(o!=null)
						DestroyObject(o);
						
				
			}
			
			
			if(Application.platform==RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.OSXPlayer || Application.platform==RuntimePlatform.WindowsEditor || Application.platform==RuntimePlatform.OSXEditor){
				GameObject o=GameObject.Find("Android");
				if(o!=null)
				DestroyObject(o);
				
				 o=GameObject.Find("iOS");
					if(o!=null)
						DestroyObject(o);
						
			}
			
				if(Application.platform==RuntimePlatform.Android){
				GameObject o=GameObject.Find("Standalone");
				if(o!=null)
				DestroyObject(o);
				
				 o=GameObject.Find("iOS");
					if(o!=null)
						DestroyObject(o);
						
			}
						
		}
}
