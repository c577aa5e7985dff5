/*
 * Confirms deletion of the profile named in profileName, which SetProfile fills and commits. OK
 * deletes the profile, clears the Username object, and replaces this dialog with either a create
 * or a select dialog. Cancel goes back to the select dialog.
 */
using UnityEngine;

public class deleteProfileController : MonoBehaviour
{
    public tk2dUIItem okButton;
    public tk2dUIItem cancelButton;

    public tk2dTextMesh profileName;

    void OnEnable()
    {
        okButton.OnClick     += OKButton;
        cancelButton.OnClick += CancelButton;
    }

    void OnDisable()
    {
        okButton.OnClick     -= OKButton;
        cancelButton.OnClick -= CancelButton;
    }

    void OKButton()
    {
        ProfileManager.DeleteProfile(profileName.text);
        GameObject input = GameObject.Find("Standalone/Profile/Username");
        if(input!=null)
        {
        	input.SendMessage("UpdateName", string.Empty);
		}
        // Destruction is deferred to the end of the frame, so the code below still runs.
        DestroyObject(gameObject);

	    string[] profiles = ProfileManager.GetProfilesList();

	    // With no profiles left, the create dialog opens with Cancel disabled, so a profile must
	    // be made before leaving it.
	    if(profiles.Length == 0)
	    {
	        GameObject createItem = Instantiate(Resources.Load("Controls/CreateProfile")) as GameObject;
        	createItem.SendMessage("CancelEnable", false);
	    }
	    else
	    {
	        Instantiate(Resources.Load("Controls/SelectProfile"));
	    }
    }
    
    void CancelButton()
    {  
       DestroyObject(gameObject);
       Instantiate(Resources.Load("Controls/SelectProfile")); 
    }

    void SetProfile(string a_profileName)
    {
        profileName.text = a_profileName;
        profileName.Commit();
    }
}
