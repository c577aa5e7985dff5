/*
 * Removes this object in Awake when TrialManager.IsTrial() returns false.
 */
using UnityEngine;
 
public class destroyOnFullVersion : MonoBehaviour
{
	void Awake(){
		if(TrialManager.IsTrial()==false){
				DestroyObject(this.gameObject);
		}
	}	
}
