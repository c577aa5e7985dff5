/*
 * At Start, instantiates ios on iPhone players, android on Android, and standalone on every other
 * platform. A field left unset means nothing is created.
 */
using UnityEngine;

public class platformSpecificCreator : MonoBehaviour
{
	public GameObject ios;
	public GameObject android;
	public GameObject standalone;
	
	// Use this for initialization
	 void Start ()
	{
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			if(ios!=null)
			Instantiate(ios);
		}
		else if(Application.platform==RuntimePlatform.Android){
			if(android!=null)
			Instantiate(android);
		}else{
			if(standalone!=null)
			Instantiate(standalone);
		}
	}
	
}
