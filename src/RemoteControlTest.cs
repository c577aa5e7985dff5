using UnityEngine;
using System.Collections;

/// <summary>
/// Holds every member kind RemoteControl can set: public and private, instance and static, fields
/// and properties of int, float and string.
/// </summary>
public class RemoteControlTest : MonoBehaviour {
	private int privateInt = 1;
	private float privateFloat = 1;
	private string privateString = "RemoteControlTest privateString default string";
	public int publicInt = 2;
	public float publicFloat = 2;
	public string publicString = "RemoteControlTest publicString default string";
	
	private int _privateInt = 3;
	private float _privateFloat = 3;
	private string _privateString = "RemoteControlTest _privateString default string";
	
	public int IntProperty{ get{ return _privateInt; } set{ _privateInt = value; } }
	public float FloatProperty{ get{ return _privateFloat; } set{ _privateFloat = value; } }
	public string StringProperty{ get{ return _privateString; } set{ _privateString = value; } }
	
	
	private static int privateStaticInt = 4;
	private static float privateStaticFloat = 4;
	private static string privateStaticString = "RemoteControlTest privateStaticString default string";	
	public static int publicStaticInt = 5;
	public static float publicStaticFloat = 5;
	public static string publicStaticString = "RemoteControlTest publicStaticString default string";
	
	private static int _privateStaticInt = 6;
	private static float _privateStaticFloat = 6;
	private static string _privateStaticString = "RemoteControlTest _privateStaticString default string";
	
	public static int IntStaticProperty{ get{ return _privateStaticInt; } set{ _privateStaticInt = value; } }
	public static float FloatStaticProperty{ get{ return _privateStaticFloat; } set{ _privateStaticFloat = value; } }
	public static string StringStaticProperty{ get{ return _privateStaticString; } set{ _privateStaticString = value; } }
	
	/// <summary>
	/// Private, so only the single-member form reaches it, e.g. "RemoteControlTest.Test();" with an
	/// instance in the scene.
	/// </summary>
	void Test(){
		Debug.Log("Test invoked");
	}

	/// <summary>
	/// Private static, so it runs whether or not a RemoteControlTest exists in the scene.
	/// </summary>
	static void StaticTest(){
		Debug.Log("StaticTest invoked");
	}

	void OnMouseDown(){
		string url = "http://config-host.example/remote.txt";
		Debug.Log("Download from : "+url);
		Kea.RemoteControl.logErrors = true;
		Kea.RemoteControl.logMessages = true;
		StartCoroutine(Download(url));
	}
	/// <summary>
	/// Waits for the download and script run before dumping public values.
	/// </summary>
	IEnumerator Download(string a_url){
		yield return StartCoroutine(Kea.RemoteControl.LoadFromCashOrDownload(a_url));
		Kea.RemoteControl.DebugDump(this);
	}
}
