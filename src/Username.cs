using UnityEngine;

/// <summary>
/// The label under the profile button: shows the name the profile dialogs send.
/// </summary>
public class Username : MonoBehaviour
{
    void UpdateName(string a_name)
    {
        tk2dTextMesh label = GetComponent<tk2dTextMesh>();
        label.text = a_name;
        label.Commit();
    }
}
