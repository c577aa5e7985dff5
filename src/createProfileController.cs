/*
 * Drives a dialog for creating a profile. The OK button is hidden, with a disabled sprite shown in
 * its place, while the typed name is empty or matches a name from
 * ProfileManager.GetLowerForbiddenProfiles. OK creates the profile, passes the name to the
 * Username object if one is found, and destroys the dialog, while Cancel only destroys it.
 * Handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;

public class createProfileController : MonoBehaviour
{
    public tk2dUIItem okButton;
    public tk2dUIItem cancelButton;
    public tk2dSprite okDisabled;
    public tk2dSprite cancelDisabled;
    public tk2dUITextInput   editBox;
    string[] profiles;

    void Start()
    {
        profiles = ProfileManager.GetLowerForbiddenProfiles();
        // Unity runs OnEnable before Start, so the handler is already attached. Calling it here
        // sets the starting OK state, and profiles must be loaded first because TextChange loops
        // over it.
        TextChange(editBox);
    }
    void OnEnable()
    {
        okButton.OnClick      += OKButton;
        cancelButton.OnClick  += CancelButton;
        editBox.OnTextChange  += TextChange;
        editBox.InputSelected();

    }

    void OnDisable()
    {
        okButton.OnClick      -= OKButton;
        cancelButton.OnClick  -= CancelButton;
        editBox.OnTextChange  -= TextChange;
    }

    void OKButton()
    {
        ProfileManager.CreateProfile(editBox.Text);
        GameObject input = GameObject.Find("Standalone/Profile/Username");
        if(input!=null)
        {
        	input.SendMessage("UpdateName", editBox.Text);
		}
        DestroyObject(gameObject);
    }

    void CancelButton()
    {
       DestroyObject(gameObject);
    }

    void SetProfile(string a_profileName)
    {
        editBox.Text = a_profileName;
    }

    void TextChange(tk2dUITextInput textInput)
    {
        if(textInput.Text == string.Empty)
        {
            OKEnable(false);
            return;
        }
        foreach(string name in profiles)
        {
            // Only the typed text is lowercased, so the list entries must already be lowercase to
            // match. For example, typing "Bob" is rejected if the list holds "bob".
            if(name == textInput.Text.ToLower())
            {
                OKEnable(false);
                return;
            }
        }
        OKEnable(true);
    }

    public void OKEnable(bool a_value)
    {
        okButton.gameObject.SetActive(a_value);
        okDisabled.gameObject.SetActive(!a_value);
    }

    /// <summary>
    /// Invoked by name through SendMessage when the dialog must not be cancelled.
    /// </summary>
    public void CancelEnable(bool a_value)
    {
        cancelButton.gameObject.SetActive(a_value);
        cancelDisabled.gameObject.SetActive(!a_value);
    }
}
