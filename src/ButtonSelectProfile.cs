/*
 * Opens a create-profile dialog at start when no profiles exist, prefilled with the OS user name,
 * while OnButtonPressed opens the profile selector.
 */
using UnityEngine;

public class ButtonSelectProfile : MonoBehaviour 
{
	void Start()
	{
		string[] list = ProfileManager.GetProfilesList();
		if (list.Length == 0)
		{
			GameObject createProfile = Instantiate(Resources.Load("Controls/CreateProfile")) as GameObject;
            string userName = System.Environment.UserName;
            // Falls back to the localized player label when no user name is available.
            if (userName == null)
                userName = LocalizationManager.GetText("Player");
            createProfile.SendMessage("SetProfile",userName);
			createProfile.SendMessage("CancelEnable",false);
		}
	}

    void OnButtonPressed()
    {
        Instantiate(Resources.Load("Controls/SelectProfile"));
    }

}
