using UnityEngine;

public static class CurrentBundleVersion  {

	 public static readonly string productName    = "SlingshotPuzzle";
	
	 public static readonly string bundleName     = "com.example.slingshotpuzzle";
	
	 public static readonly string version        = "2.97";
	
	 public static readonly string versionCode    = "18";
	
	 public static readonly string platform       = "Android";
	
	 public static readonly string store          = "";

	 /// <summary>
	 /// Joins productName, version, platform and store with dots, in that order, so the ID always
	 /// has four parts.
	 /// </summary>
	 public static string ID
	{
			get{
				return productName+ "." +  version + "." + platform + "." + store;
			}
	}
}
