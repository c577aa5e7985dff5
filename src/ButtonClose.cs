/*
 * Destroys this object's parent when the assigned tk2d button is clicked.
 */
using UnityEngine;

public class ButtonClose : MonoBehaviour
{
    public tk2dUIItem okButton;

    void OnEnable()
    {
        okButton.OnClick += OKButton;
    }

    void OnDisable()
    {
        okButton.OnClick -= OKButton;
    }

    void OKButton()
    {

		Transform parent = this.transform.parent;
		// A root object has no parent, so nothing is destroyed.
		if (parent != null)
		{
			DestroyObject(parent.gameObject);
		}
    }
}
