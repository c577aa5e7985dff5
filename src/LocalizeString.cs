/*
 * Localizes a tk2d text mesh at start. Its font name is used as a key; if that key has a
 * translation, a font with the translated name is loaded from Resources/Fonts. The object's own
 * name is the key for its text.
 */
using UnityEngine;

public class LocalizeString : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LocalizationManager.GetInstance();
		tk2dTextMesh myText = GetComponent<tk2dTextMesh>();
		if(myText.font.name != LocalizationManager.GetText(myText.font.name)) 
		{
			tk2dFontData font = Resources.Load("Fonts/" + LocalizationManager.GetText(myText.font.name), typeof(tk2dFontData)) as tk2dFontData;		
			if(font != null)
			{
				myText.font = font;
				myText.LineSpacing = 0f;
			}
		}
		myText.text = LocalizationManager.GetText(transform.name);
		if(tk2dSystem.CurrentPlatform == "2y") 
			if(myText.font.name.Contains("small"))
				myText.scale *= 1.2f;
		myText.Commit();
	}
}
