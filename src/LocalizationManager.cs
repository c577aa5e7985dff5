/*
 * Loads one language's phrases from languages.xml in streaming assets into a static hashtable and
 * answers text lookups by key. The static constructor reads Instance, and its first read creates a
 * persistent host GameObject and runs LoadLanguageAuto, so the first use of the class loads a
 * language. GetText falls back to the key itself, and SetText only changes a table that has
 * already been loaded.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

using System.IO;


public class LocalizationManager : MonoBehaviour
{
	
	private static LocalizationManager instance;

	public static string currentLanguage = string.Empty;
	
	static LocalizationManager()
	{
		GetInstance ();
	}
	
	public static LocalizationManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject LocM = new GameObject("Localization manager ");
				instance = LocM.AddComponent(typeof(LocalizationManager)) as LocalizationManager;
				DontDestroyOnLoad(LocM);
				LoadLanguageAuto();
			}
			return instance;
		}
	}
	
	public static LocalizationManager GetInstance()
	{
		return Instance;
	}
	
	public static void LoadLanguageAuto()
	{
		string defLanguage = "English";
		
		// The stored preference "Auto", or no stored value, means the system language; if no
		// section matches the chosen name, English is loaded instead.
		currentLanguage = PlayerPrefs.GetString("LANGUAGE", "Auto");
			
		if(currentLanguage == "Auto")
		{
    		currentLanguage = Application.systemLanguage.ToString();
			Debug.Log("Auto select language : " + currentLanguage);
		}
		else
		{
			Debug.Log("Select language : " + currentLanguage);
		}
		
		if(!LoadLanguage("languages", currentLanguage))
		{
			LoadLanguage("languages", defLanguage);
		}
	}
	
		
	public static bool LoadLanguage(string fileName, string language)
	{
		GetInstance ();
		
		string LanguageFileName = Application.streamingAssetsPath + "/" + fileName + ".xml";
		
		XmlDocument xml = new XmlDocument();
		xml.XmlResolver = null;

        // On Android the text is read through WWW, and the loop waits until the request is done;
        // on other platforms the file is read from disk, and a missing file returns false before
        // the table is touched.
        string XmlString = string.Empty;
		
        if (Application.platform == RuntimePlatform.Android)
        {
            string FullPath = System.IO.Path.Combine(Application.streamingAssetsPath, "languages.xml");

            WWW url = new WWW(FullPath);

            while (!url.isDone)
            {
                ;
            }
    
            XmlString = url.text;
        }
        else
        {
		    if (!File.Exists(LanguageFileName))
		    {
			    Debug.LogError(LanguageFileName + " file not found.");
				return false;
		    }

		    StreamReader LangRead = new StreamReader(LanguageFileName);

		    XmlString = LangRead.ReadToEnd();

		    LangRead.Close();
        }

        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(XmlString);

		MemoryStream streamReader = new MemoryStream(byteArray);
		streamReader.Flush();
		streamReader.Position = 0;
		
		xml.Load(streamReader);
		
		// The table is replaced before the section search, so a language with no section leaves an
		// empty table rather than the previous one, and GetText then returns keys unchanged.
		hashTable = new System.Collections.Hashtable();

		// выбрать язык из файла
		XmlNodeList languageSections = xml.SelectNodes("texts/language");

		foreach (XmlNode sectionNode in languageSections)
		{
			// The match is by prefix and the first matching section wins: "Eng" would match a
			// section named "English".
			if(sectionNode.Attributes["name"].Value.StartsWith(language))
			{
				foreach (XmlNode childNode in sectionNode.ChildNodes)
				{
					if (childNode.Name == "phrase")
					{
						// Hashtable.Add throws if a section repeats a phrase name.
						hashTable.Add(							                  
									  childNode.Attributes["name"].Value,
									  childNode.Attributes["text"].Value
									  );						
					}
				}				
				// The language is appended to the host object's name, e.g. "Localization manager
				// English".
				instance.name += language;
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Empty or null keys give an empty string; unknown keys, or no loaded table, return the key,
	/// so untranslated text still shows its key.
	/// </summary>
	public static string GetText (string key)
	{
		if (string.IsNullOrEmpty(key)) return string.Empty;
		if (hashTable == null)
		{
			return key;
		}
		if (hashTable.ContainsKey(key))
		{
			return (string)hashTable[key];
		}
		else
		{
			return key;
		}
		
	}	
	public static void SetText(string key, string a_value)
	{
		if (hashTable == null) return;
        
		if (hashTable.ContainsKey(key))
		{
			hashTable[key] = a_value;
		}
		else
		{
			hashTable.Add(key, a_value);
		}

	}
	
	static Hashtable hashTable = null;
}
