using System;

using System.Runtime.InteropServices;
using UnityEngine;

public class iOSBridge : MonoBehaviour
{
	void Start () {
	}

#if UNITY_IPHONE
	[DllImport ("__Internal")]
	public static extern void showNativeMessage(string message);
	
	[DllImport ("__Internal")]
	public static extern string nativeGetLanguage();
	
	[DllImport ("__Internal")]
	public static extern bool checkBundle(string bundleID);
#endif

	public static string GetLanguage()
	{
		string lang = String.Empty;
#if UNITY_IPHONE
		lang = nativeGetLanguage();
#endif
		return lang;
	}

	public static bool CheckBundle(string bundleID){
#if UNITY_IPHONE
		return checkBundle (bundleID);
#else
		return false;
#endif
	}
}
