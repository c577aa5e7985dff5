/*
 * Removes this button once the PlayerPrefs key Rated is 1. Pressing it sets Rated and removes the
 * button, unless an object tagged Profile exists.
 */
using UnityEngine;
 
public class buttonRateMyApp : MonoBehaviour
{
	void Start ()
	{
		if(PlayerPrefs.GetInt("Rated",0)==1){
			DestroyObject(this.gameObject);
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


		void OnButtonPressed()
		{
		
		GameObject[] profiles=GameObject.FindGameObjectsWithTag("Profile");
		
		if(profiles.Length>0)
			return;
			
			DestroyObject(this.gameObject);
			PlayerPrefs.SetInt("Rated",1);
	}
}
