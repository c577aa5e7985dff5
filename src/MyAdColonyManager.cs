using UnityEngine;
using Kea;

public class MyAdColonyManager : MyAdManager
{
	public static int chance = 100;
	public static float delay = 500;

	public static bool init = false;
	private static MyAdColonyManager instance;

	/// <summary>
	/// Reuses a scene instance if one exists; only a newly created one gets remote parameters and
	/// survives scene loads.
	/// </summary>
	public static MyAdColonyManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<MyAdColonyManager>();
         		
         		if (instance == null)
         		{
					GameObject container = new GameObject("MyAdColonyManager");
					instance = container.AddComponent(typeof(MyAdColonyManager)) as MyAdColonyManager;
					
					// Applies saved keys such as "MyAdColonyManager/chance" to public members,
					// statics included.
					RemoteControl.LoadSequreParams(instance);
					DontDestroyOnLoad ( container );
				}
			}				

			return instance;
		}
	}

	public static void StaticInit(){
		Instance.Init ();
	}

	/// <summary>
	/// Uses the field, not Instance, so it never creates the manager.
	/// </summary>
	public static void SafeCashAds(){
		if(chance == 0)
			return;
		if(instance != null){
			instance.CashAds();
		}
	}

	/// <summary>
	/// Missing IDs return without setting init, so a later call can retry. init is static: AdColony
	/// is configured once per process.
	/// </summary>
	public void Init()
	{
		if(string.IsNullOrEmpty(TrialManager.AdColony_App_ID))
			return;
		if(string.IsNullOrEmpty(TrialManager.AdColony_Zone_ID))
			return;
		if(init)
			return;
        //------------------  init
		
		string store = TrialManager.AdColony_Store;
		// e.g. "version:2.97" followed by the store string.
		string allAppID = "version:"+CurrentBundleVersion.version + store;
		AdColony.Configure( allAppID, TrialManager.AdColony_App_ID, new string[]{ TrialManager.AdColony_Zone_ID } ); 

		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

		init = true;
	}

	public void CashAds(){		
		CashAds("Default");
	}

	public void CashAds(string a_name)
	{	
		if(!init)
		return;

	}
	
	public bool ShowAds(){
		return ShowAds("Default");
	}
	
	public bool ShowAds(string a_name)
	{		
		if(!init)
			return false;
		if(AdColony.IsVideoAvailable(TrialManager.AdColony_Zone_ID))
		{
			AdColony.ShowVideoAd(TrialManager.AdColony_Zone_ID );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns delay, 500 by default, when a video started; otherwise 0.
	/// </summary>
	public override float SafeShowAds()
	{
		if(ShowAds())
			return delay;
		return 0f;
	}

	public override int GetChance(){
		if(!init)
			return 0;
		return chance;
	}
	public void OnAdAvailabilityChange( bool availability, string zoneId ) 
	{
		if( availability && zoneId == TrialManager.AdColony_Zone_ID)
		{
		}
	}
}
