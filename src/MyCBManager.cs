using UnityEngine;
using Kea;

public class MyCBManager : MyAdManager {
	public static bool init = false;
	public static int chance = 0;
	public static float delay = 90f;
	
	private static MyCBManager instance = null;
	/// <summary>
	/// A newly created instance gets remote parameters for its public statics and persists across
	/// scene loads.
	/// </summary>
	public static MyCBManager Instance {
		get {
			if(instance == null)
			{
				instance = FindObjectOfType<MyCBManager>();
				if(instance == null)
				{
					GameObject container = new GameObject("MyCBManager");
					instance = container.AddComponent(typeof(MyCBManager)) as MyCBManager;					
					RemoteControl.LoadSequreParams(instance);					
					
					DontDestroyOnLoad ( container );
				}
				
			}				
			
			return instance;
		}
	}
	
	public void Update() {
		if (Input.GetKeyUp (KeyCode.Escape) ) {
		}
	}
	
	public static void StaticInit(){
		Instance.Init ();
	}
	
	/// <summary>
	/// Does nothing while chance is 0, its default, or while no instance has been set.
	/// </summary>
	public static void SafeCashAds(){
		if(chance == 0)
			return;
		if(instance != null){
			instance.CashAds();
		}
	}
	
	/// <summary>
	/// Both Chartboost IDs must be set; otherwise init stays false and GetChance returns 0.
	/// </summary>
	public void Init()
	{
		if(string.IsNullOrEmpty(TrialManager.Chartboost_AppId))
			return;
		if(string.IsNullOrEmpty(TrialManager.Chartboost_App_Signature))
			return;
		
		if(init)
			return;
        //------------------  init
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
		return false;
	}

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

	
	private void OnApplicationPause ( bool paused  )
	{
	}
	void OnApplicationQuit(){
	}	
}
