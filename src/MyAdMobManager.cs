using UnityEngine;
using Kea;

public class MyAdMobManager : MyAdManager
{
	public static bool init = false;
	public static int chance = 0;
	public static float delay = 100f;
	private static MyAdMobManager instance = null;
	/// <summary>
	/// A manager is created only if none is in the scene; only that new one gets remote parameters
	/// and DontDestroyOnLoad.
	/// </summary>
	public static MyAdMobManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<MyAdMobManager>();
				if (instance == null)
				{
					GameObject container = new GameObject("MyAdMobManager");
					instance = container.AddComponent(typeof(MyAdMobManager)) as MyAdMobManager;
					RemoteControl.LoadSequreParams(instance);
					
					
					DontDestroyOnLoad(container);
				}
				
			}				
			
			return instance;
		}
	}
	string message = "none";
	
}
