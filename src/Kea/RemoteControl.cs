using System;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections.Generic;


namespace Kea {
	/// <summary>
	/// Applies a remote text script to PlayerPrefs and, through reflection, to members of named
	/// types. Saved keys have the form "TypeName/Member".
	/// </summary>
	public static class RemoteControl {

		/// <summary>
		/// Rijndael needs 16, 24 or 32 UTF-8 bytes here; a null or empty key makes Encrypt and
		/// Decrypt pass text through unchanged.
		/// </summary>
		public static string key = "YOUR_32_CHARACTER_ENCRYPTION_KEY";
		private static string PLAYERPREFSKEY = "cashedRemoteControlData";
		public static bool logMessages = false;
		public static bool logErrors = true;

		static char[] expressionSplitters = { '\n', '\r' };
		static char[] operandSplitters = { ':', '=' };
		static char[] fieldSplitters = { '/', '.' };
		private static void Log(string a_text){
			if (logMessages)
				Debug.Log (a_text);
		}
		private static void LogError(string a_text){
			if (logErrors)
				Debug.LogError (a_text);
		}
		public static string GetData(){
			return PlayerPrefs.GetString (PLAYERPREFSKEY);
		}
		public static string GetDecryptedData(){
			return Decrypt(GetData());
		}
		/// <summary>
		/// On error the cached, still encrypted text is replayed without saving; on success the raw
		/// download replaces the cache, then is decrypted from it.
		/// </summary>
		public static IEnumerator LoadFromCashOrDownload(string a_url){
			WWW www = new WWW (a_url);
			yield return www;
			if (www.error != null) {
				ExecuteScript(GetDecryptedData(),false);
			}else {
				Log ("Downloaded data :\n" + www.text);
				PlayerPrefs.SetString (PLAYERPREFSKEY, www.text);
				ExecuteScript(GetDecryptedData(),true);
			}
		}



		/// <summary>
		/// Includes non-public statics but no instance members.
		/// </summary>
		public static void LoadSequreParamsStatic(Type a_type){
			const BindingFlags flag = BindingFlags.Static  | BindingFlags.NonPublic | BindingFlags.Public;
			MemberInfo[] members = a_type.GetMembers (flag);
			HandleMembers (a_type, null, members);
		}

		/// <summary>
		/// GetMembers() without flags returns public members only, instance and static.
		/// </summary>
		public static void LoadSequreParams(this UnityEngine.Object a_class){
			MemberInfo[] members = a_class.GetType().GetMembers();
			HandleMembers(a_class.GetType(),a_class,members);
		}

		/// <summary>
		/// Unlike LoadSequreParams, this also reaches private instance and static members of the
		/// given name.
		/// </summary>
		public static void LoadSequreParam(this UnityEngine.Object a_class, string a_fieldName){

			const BindingFlags flag = BindingFlags.Instance
				|BindingFlags.Static  | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.InvokeMethod;
			MemberInfo[] members = a_class.GetType().GetMember(a_fieldName,flag);
			if(members.Length == 0)
			{
				LogError("Error: Class: "+a_class.GetType().Name
				         + " Member : "+a_fieldName + " not found.");
				return;
			}
			HandleMembers(a_class.GetType(),a_class,members);
		}
		/// <summary>
		/// Members without a saved key are left unchanged; the key uses the short type name,
		/// without namespace.
		/// </summary>
		private static  void HandleMembers(Type a_type,object a_class,MemberInfo[] a_members){
			foreach (MemberInfo info in a_members) {
				string key = a_type.Name+"/"+info.Name;
				if(!PlayerPrefs.HasKey(key))
					continue;
				string value = PlayerPrefs.GetString(key);
				HandleMember(a_type,a_class,info,value);
			}
		}

		/// <summary>
		/// For methods the saved value is ignored; the key's presence alone triggers the call.
		/// </summary>
		private static  void HandleMember(Type a_type,object a_class,MemberInfo a_member,string a_value){
			if(a_member.MemberType == MemberTypes.Field){
				FieldInfo field = (FieldInfo) a_member;
				SetFieldValue(a_type,a_class,field, a_value);
			}
			else if(a_member.MemberType == MemberTypes.Property ){
				PropertyInfo property = (PropertyInfo) a_member;
				SetPropertyValue(a_type,a_class,property, a_value);
			}
			else if(a_member.MemberType == MemberTypes.Method ){
				MethodInfo method = (MethodInfo) a_member;
				InvokeMethod(a_type,a_class,method);
			}
		}
		private static void SetFieldValue(Type a_type,object a_class,FieldInfo a_field,string a_value){
			if(a_field == null)
			{
				LogError("Error: Class: "+a_type
						+" Field in null");
				return;
			}
			// Static fields get a null target even when an instance was passed.
			if ( a_field.IsStatic  && a_class != null ) {
				a_class = null;
				
			}
			if ( !a_field.IsStatic  && a_class == null ) {
				LogError(
					"Error: Class: "+a_type
				         +" Its non static field " +a_field.Name);
				return;			
			}
			try {
				// Parse failures, e.g. "abc" for an int field, are logged, not thrown.
				a_field.SetValue(a_class,Convert.ChangeType(a_value,a_field.FieldType));
				Log(a_type.Name+"."+a_field.Name+" = "+ a_value);
			}
			catch(Exception exception){
				LogError(exception.Message+"\nError: Class: "+a_type
				         +" Field: "+a_field.Name
				         +" Value: "+a_value
				         +" ValueType: "+a_field.FieldType);
			}
		}
		private static void SetPropertyValue(Type a_type,object a_class,PropertyInfo a_property,string a_value){
			if(a_property == null)
			{
				LogError("Error: Class: "+a_type
				         +" Property in null");
				return;
			}
			try {
				a_property.SetValue(a_class,Convert.ChangeType(a_value,a_property.PropertyType),null);
				Log(a_type.Name+"."+a_property.Name+" = "+ a_value);
			}
				catch(Exception exception){
				LogError(exception.Message+"\nError: Class: "+a_type
				         +" Property: "+a_property.Name
				         +" Value: "+a_value
				         +" ValueType: "+a_property.PropertyType);
			}
		}
		private static void InvokeMethod(Type a_type,object a_class,MethodInfo a_method){
			if(a_method == null)
			{
				LogError("Error: Class: "+a_type
				         +" Method in null");
				return;
			}
			try {
				Log("Invoke method "+a_type.Name+"."+a_method.Name);
				// Called with no arguments, so a method with parameters fails and is only logged.
				a_method.Invoke(a_class,null);
			}
			catch(Exception exception){
				LogError(exception.Message+"\nError: Class: "+a_type
				         +" Method: "+a_method.Name);
			}
		}

		/// <summary>
		/// One statement per line: "Type.Member = value" or "Type.Member: value" sets,
		/// "Type.Method();" calls, a bare "Type.Member" deletes its key. With a_save false nothing
		/// is written, and only keys already saved are applied.
		/// </summary>
		public static void ExecuteScript(string a_params,bool a_save){
			if(string.IsNullOrEmpty(a_params))
				return;
			string[] toks = a_params.Split(expressionSplitters,StringSplitOptions.RemoveEmptyEntries);
			foreach (string tok in toks) {
				if(string.IsNullOrEmpty(tok))
					continue;
				// Splits at the first ':' or '=' only, so "A.b=x:y" stores "x:y".
				string[] operands = tok.Split(operandSplitters,2,StringSplitOptions.RemoveEmptyEntries);
				if(string.IsNullOrEmpty(operands[0]))
					continue;
				if(operands[0].Contains("//"))
					continue;
				// "A.b c" becomes "A/bc", the key form HandleMembers reads.
				string safeOperand = safeString(operands[0]);
				if(operands.Length == 1){
					if(!string.IsNullOrEmpty(isMethod(safeOperand))){
						string objectTypeName = isMethod(safeOperand);
						if(a_save)
						PlayerPrefs.SetString(objectTypeName.Replace(".","/"),"method");
						UpdateObjectsOfType(objectTypeName);
					} else
						if(a_save)
						PlayerPrefs.DeleteKey(safeOperand);

				}
				if(operands.Length == 2){
					if(a_save)
					PlayerPrefs.SetString( safeOperand , operands[1]);
					UpdateObjectsOfType(safeOperand);
				}
			}
		}

		private static string isMethod(string a_text){
			a_text = a_text.Replace(" ",string.Empty);
			if(a_text.Contains("();"))
				return a_text.Replace("();",string.Empty);
			return null;
		}

		static string safeString(string a_string){
			a_string = a_string.Replace('.','/');
			a_string = a_string.Replace(" ",string.Empty);
			return a_string;
		}

		public static bool IsObject( Type a_type )
		{
			for (; a_type != null; a_type = a_type.BaseType)
			{
				if (a_type == typeof(UnityEngine.Object) ) return true;
			}
			return false;
		}

		/// <summary>
		/// a_arg is "Type" or "Type/Member". Type.GetType without an assembly name searches only
		/// the calling assembly and mscorlib; unknown types are ignored.
		/// </summary>
		public static void UpdateObjectsOfType(string a_arg){
			string[] operands = a_arg.Split(fieldSplitters,2,StringSplitOptions.RemoveEmptyEntries);

			if(operands.Length == 0)
				return;
			Type type = Type.GetType(operands[0]);
			if(type == null)
				return;

			// Plain types and types with no live objects get only their static members applied,
			// whichever member was named.
			if(!IsObject(type)){
				LoadSequreParamsStatic(type);
				return;
			}

			UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfType(type);
			if(objects.Length == 0)
			{
				LoadSequreParamsStatic(type);
				return;
			}

			foreach (UnityEngine.Object obj in objects) {
				if(operands.Length == 1)
					obj.LoadSequreParams();
				else if(operands.Length == 2)
					obj.LoadSequreParam(operands[1]);

			}
			
		}


		public static void DebugDump(UnityEngine.Object a_object){
			Type type = a_object.GetType();
			PropertyInfo[] properties = type.GetProperties ();

			foreach (PropertyInfo property in properties) {
				Debug.Log("Property : "+ property.Name + "    "+  property.PropertyType +"    Value : " + property.GetValue(a_object,null));
			}
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo field in fields) {
				Debug.Log("Filed : "+ field.Name + "    "+  field.FieldType +"    Value : " + field.GetValue(a_object));
			}


		}

		/// <summary>
		/// ECB with PKCS7, Base64 output: the form Decrypt and the cached download expect.
		/// </summary>
		public static string Encrypt(string toEncrypt)
		{
			// Check arguments.
			if (string.IsNullOrEmpty(key))
				return toEncrypt;

			byte[] keyArray = System.Text.Encoding.UTF8.GetBytes (key);
			byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes (toEncrypt);
			
			using (RijndaelManaged rDel = new RijndaelManaged()) {
				rDel.Key = keyArray;
				rDel.Mode = CipherMode.ECB;
				rDel.Padding = PaddingMode.PKCS7;
				
				using (ICryptoTransform cTransform = rDel.CreateEncryptor ()) {
					
					byte[] resultArray = cTransform.TransformFinalBlock (toEncryptArray, 0, toEncryptArray.Length);
					
					return Convert.ToBase64String (resultArray, 0, resultArray.Length);
					
				}
			}
		}
		
		/// <summary>
		/// Any Base64, key or padding failure yields an empty string, which ExecuteScript treats as
		/// nothing to run.
		/// </summary>
		public static string Decrypt(string toDecrypt)
		{
			if (string.IsNullOrEmpty(key))
				return toDecrypt;
			try{
				byte[] keyArray = System.Text.Encoding.UTF8.GetBytes (key);
				byte[] toDecryptArray = Convert.FromBase64String (toDecrypt);
				
				using (RijndaelManaged rDel = new RijndaelManaged()) {
					rDel.Key = keyArray;
					rDel.Mode = CipherMode.ECB;
					rDel.Padding = PaddingMode.PKCS7;
					
					using (ICryptoTransform cTransform = rDel.CreateDecryptor ()) {
						
						byte[] resultArray = cTransform.TransformFinalBlock (toDecryptArray, 0, toDecryptArray.Length);
						
						return  System.Text.Encoding.UTF8.GetString (resultArray);
						
					}
				}
			}
			catch {
				return string.Empty;
			}
		}
		
	}
}
