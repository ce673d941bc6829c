using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;


public class CustomCrossPromo : MonoBehaviour {
	public static string imagelinkString =string.Empty;

	public static string reDirectString =string.Empty;

	public static string frequencyString =string.Empty;

	public static string BundleidString =string.Empty;

	public static string IndexString =string.Empty;



	public TweenAlpha croospromoTweenAlpha;
	public UITexture promoTexture;
	
	
	public static int SelectedIndex;
	public static string[] imagelinks;
	public static string[] reDirects;
	public static string[] frequencys;
	public static string[] Bundleids,Indexs;
	
	public GameObject YesButton;
	public GameObject NoButton;
	
	public GameObject BlockCollider;
	
	
	
	static CustomCrossPromo m_instance;
	
	public static int LastIndex=-1;
	public static int currentFrequency=1;
	DateTime currentDate;
	DateTime oldDate;
	TimeSpan difference;
	
	
	
	
	public static CustomCrossPromo instance
	{
		get{
			if (m_instance == null) {
				m_instance = new GameObject("CustomCrossPromo").AddComponent<CustomCrossPromo>();
			}	
			return m_instance;			
		} 
	}
	
	
	
	void Awake() {
		
		
		if(m_instance==null)
		{
			m_instance=this;
		}
		else if(m_instance!=this)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
		

		LastIndex= PlayerPrefs.GetInt("LastIndex",-1);
		currentFrequency = PlayerPrefs.GetInt("currentFrequency",1);
		
		currentDate = System.DateTime.Now;
		
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysLastLogin",DateTime.Now.ToBinary().ToString()));
		oldDate = DateTime.FromBinary(temp);		
		difference = currentDate.Subtract(oldDate);
		PlayerPrefs.SetString("sysLastLogin",DateTime.Now.ToBinary().ToString());
		
		BlockCollider.SetActive(false);
	}


	bool checkPackageAppIsPresent(string package)
	{
#if UNITY_IPHONE
		return iOSBridge.CheckBundle(package);
#else
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject installedPackages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);

		int size = installedPackages.Call<int>("size");
		for (int i = 0; i < size; i++)
		{
			AndroidJavaObject jo = installedPackages.Call<AndroidJavaObject>("get", i);
			string javaString = jo.Get<string>("packageName");
			
			if(javaString.CompareTo(package)==0)
				return true;
		}
		return false;
#endif
	}

	public void initCrossPromo()
	{

		if (Data_CrossPromo.GamePlayCount <= Data_CrossPromo.Set_InHouseGameOverCount) {
			return;		
		}



		istoShow=false;
		
		imagelinks= imagelinkString.Split(new Char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		reDirects= reDirectString.Split(new Char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		frequencys= frequencyString.Split(new Char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		Bundleids= BundleidString.Split(new Char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		Indexs= IndexString.Split(new Char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
		
		
		Dictionary<int, int> SestToSend = new Dictionary<int, int>(); 
		for(int i=0;i<imagelinks.Length;i++)
		{
			if(!checkPackageAppIsPresent(Bundleids[i]))
			{
				int RandIndex=int.Parse(Indexs[i]);
				SestToSend.Add(RandIndex,i);
			}
		}
		
		List<int> MyList= SestToSend.Keys.ToList();
		MyList.Sort();
		MyList.Reverse();
		
		if(MyList.Count==0)
		{
			return;
		}
		
		if(difference.TotalHours >9)
		{
			currentFrequency=1;
			LastIndex=-1;
			PlayerPrefs.SetInt("currentFrequency",1);
		}
		
		
		
		if(MyList.Count == 1)
		{
			currentFrequency=1;
			istoShow=true;
			SelectedIndex=SestToSend[MyList[0]];
			PlayerPrefs.SetInt("LastIndex",MyList[0]);
			PlayerPrefs.SetInt("currentFrequency",1);
		}else{	
			
			for(int i=0;i<MyList.Count;i++)
			{
				
				if(LastIndex==-1)
				{
					istoShow=true;
					SelectedIndex=SestToSend[MyList[0]];
					currentFrequency++;
					if(currentFrequency > int.Parse(frequencys[SelectedIndex]))
					{
						currentFrequency=1;
						PlayerPrefs.SetInt("currentFrequency",1);
						PlayerPrefs.SetInt("LastIndex",MyList[0]);
					}
					PlayerPrefs.SetInt("currentFrequency",currentFrequency);
					break;
				}else {
					if(MyList[i] < LastIndex)
					{
						istoShow=true;
						SelectedIndex=SestToSend[MyList[i]];
						currentFrequency++;
						if(currentFrequency > int.Parse(frequencys[SelectedIndex]))
						{
							currentFrequency=1;
							PlayerPrefs.SetInt("currentFrequency",1);
							PlayerPrefs.SetInt("LastIndex",MyList[i]);
						}
						
						PlayerPrefs.SetInt("currentFrequency",currentFrequency);
						break;
					}
				}
			}
			
			if(!istoShow)
			{
				istoShow=true;
				SelectedIndex=SestToSend[MyList[0]];
				PlayerPrefs.SetInt("LastIndex",-1);
				PlayerPrefs.SetInt("currentFrequency",1);
			}
			
		}	
		
		StartCoroutine("starLoadingImage");			
	}
	
	
	public delegate void PauseEvent();
	public delegate void ResumeEvent();
	/// <summary>
	/// Occurs when on game pause.
	/// </summary>
	public static PauseEvent pauseEvent;
	/// <summary>
	/// Occurs when on game resume.
	/// </summary>
	public static ResumeEvent resumeEvent;
	
	IEnumerator starLoadingImage()
	{
		string path = imagelinks[SelectedIndex];
		www = new WWW(path);
		Texture2D tex_PelvoVan;
		tex_PelvoVan = new Texture2D(590, 960, TextureFormat.RGB24, false);
		yield return www;
		if (www.error == null)
		{
			www.LoadImageIntoTexture(tex_PelvoVan);     
			promoTexture.mainTexture=tex_PelvoVan;
			promoTexture.uvRect = new Rect(0,0,1,1);
			Debug.Log ("tex Width"+tex_PelvoVan.width+"tex height"+tex_PelvoVan.height);
			
			
			if(Screen.width > Screen.height && tex_PelvoVan.width > tex_PelvoVan.height)
			{
				promoTexture.width=960;
				promoTexture.height=590;
				NoButton.transform.localPosition=new Vector3(-446,-255,0f);
				YesButton.transform.localPosition=new Vector3(446,-255,0f);	
				NoButton.transform.localScale=new Vector3(1.35f,1.35f,1.35f);
				YesButton.transform.localScale=new Vector3(1.35f,1.35f,1.35f);	
				promoTexture.gameObject.GetComponent<BoxCollider>().size=new Vector3(960,590,0);	
			}
			
			NGUITools.SetActiveSelf(croospromoTweenAlpha.gameObject, true);
			croospromoTweenAlpha.PlayForward();
			BlockCollider.SetActive(true);
			isShowing=true;
			PauseGame();
		}
	}
	
	public void NoClick()
	{
		NGUITools.SetActiveSelf(croospromoTweenAlpha.gameObject, false);
		promoTexture.mainTexture=null;
		Resources.UnloadUnusedAssets();
		BlockCollider.SetActive(false);
		ResumeGame();
		isShowing=false;
	}
	
	public void YesClick()
	{ 
		Application.OpenURL(reDirects[SelectedIndex]);
		NGUITools.SetActiveSelf(croospromoTweenAlpha.gameObject, false);
		promoTexture.mainTexture=null;
		Resources.UnloadUnusedAssets();
		BlockCollider.SetActive(false);
		ResumeGame();
		isShowing=false;
	}



	private void PauseGame()
	{
		if (pauseEvent != null)
		{
			pauseEvent();	
		}
	}

	private void ResumeGame()
	{
		if (resumeEvent != null)
		{
			resumeEvent();
		}
	}

	public static bool isShowing=false;

	bool istoShow;
	WWW www;

}
