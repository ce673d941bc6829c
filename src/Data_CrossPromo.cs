using UnityEngine;
using System.IO;
using System.Collections;

public class Data_CrossPromo : MonoBehaviour {
	public static int GamePlayCount;

	WWW www;
	string path;
	
	public static int ADCount = 6;
	public static int ADSeconds = 45;
	public static int ADVideoCount = 5;

	public static int Status_RemoveAD;

	public string GameName="TwistyBoard";
	public string GameCode="012";
	public static int Set_InHouseGameOverCount=1;
	private string SettingPath_Android = string.Empty;
	private string SettingPath_iOS = string.Empty;
	
	
	

	public static bool isInitial=true;
	void Awake () {
		if(!isInitial)return;

		GameName=GameName.Replace(" ",string.Empty);
		GameCode=GameCode.Replace(" ",string.Empty);

		SettingPath_Android = "http://promo.example/GameManager/response/"+GameName+"_Android_GTA"+GameCode+".txt";
		SettingPath_iOS = "http://promo.example/GameManager/response/"+GameName+"_iOS_GTI"+GameCode+".txt";


		
		Read_Data ();
		GamePlayCount++;
		Write_Data ();
		isInitial=false;

	}

	void Start () {
		StartCoroutine ("LoadSetting");
	}




	IEnumerator LoadSetting() {
		
#if UNITY_IPHONE
		www = new WWW(SettingPath_iOS);
#else
		www = new WWW(SettingPath_Android);
#endif
		yield return www;
		
		path = Path.Combine(Application.persistentDataPath, "SettingsCrossPromo.txt");
		File.WriteAllBytes(path, www.bytes);
		StreamReader reader = new StreamReader (path);
		while (!reader.EndOfStream) {
			string line = reader.ReadLine ();
			
			if (line == "Set_InHouseGameOverCount") {
				
				reader.ReadLine();
				Set_InHouseGameOverCount=int.Parse(reader.ReadLine());
				

			}else if (line == "Banner") {

				reader.ReadLine();
				
				CustomCrossPromo.imagelinkString=reader.ReadLine();
				CustomCrossPromo.reDirectString=reader.ReadLine();
				CustomCrossPromo.frequencyString=reader.ReadLine();
				CustomCrossPromo.BundleidString=reader.ReadLine();
				CustomCrossPromo.IndexString=reader.ReadLine();
				reader.ReadLine();
				reader.ReadLine();
				reader.ReadLine();
				
				CustomCrossPromo.instance.initCrossPromo ();
			}
		}
		reader.Close();
		yield return 0;
		
		
	}






	public static void Read_Data() {
		GamePlayCount=PlayerPrefs.GetInt("GamePlayCount",GamePlayCount);
		Set_InHouseGameOverCount=PlayerPrefs.GetInt("Set_InHouseGameOverCount",Set_InHouseGameOverCount);
		Status_RemoveAD=PlayerPrefs.GetInt("Status_RemoveAD",Status_RemoveAD);
	}
	
	public static void Write_Data() {
		PlayerPrefs.SetInt("GamePlayCount",GamePlayCount);
		PlayerPrefs.SetInt("Set_InHouseGameOverCount",Set_InHouseGameOverCount);
		PlayerPrefs.SetInt("Status_RemoveAD",Status_RemoveAD);
	}
}
