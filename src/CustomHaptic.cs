/*
 * Keeps one persistent haptics component that loads an on/off flag from PlayerPrefs and shows the
 * OffLine object only when the flag is off. A click toggles the flag and saves it, and the light,
 * medium or heavy triggers are passed to iOSHapticController only while the flag is not 0.
 */
using UnityEngine;

public class CustomHaptic : MonoBehaviour 
{
    public GameObject OffLine;
    private static CustomHaptic m_instance;

    public static CustomHaptic instance
    {
        get
        {
            if (m_instance == null)
            {
                // When no instance exists yet, one is created on first access, and it has no
                // OffLine object assigned.
                m_instance = new GameObject ("CustomHaptic").AddComponent<CustomHaptic>();
            }
            return m_instance;
        }
    }

	public static int HapticStatus = 1;
	//0: Off
	//1: On

	public void Awake()
	{
		// Only the first instance is kept, and later copies destroy their own GameObject.
		if(m_instance == null)
		{
			m_instance = this;
		}
		else if(m_instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);

		// A saved value wins, and the current static value is used as the default when nothing is
		// stored.
		HapticStatus = PlayerPrefs.GetInt("HapticStatus", HapticStatus);
        SetHapticButton();        
	}

	public void SetHapticButton()
	{
		if(HapticStatus == 1)
		{
			NGUITools.SetActiveSelf(OffLine, false);
		}
		else
		{
			NGUITools.SetActiveSelf(OffLine, true);
		}
	}

    public void HapticButton_Click()
    {            
        if(HapticStatus == 1)
        {
            HapticStatus = 0;
            PlayerPrefs.SetInt("HapticStatus", HapticStatus);
            SetHapticButton();
            return;
        }

        // Values other than 0 or 1 leave the state unchanged.
        if(HapticStatus == 0)
        {
            HapticStatus = 1;
            PlayerPrefs.SetInt("HapticStatus", HapticStatus);
            SetHapticButton();
            return;
        }
    }

//---------------------------------------------------------------------------
// Switch trigger
//---------------------------------------------------------------------------
	public void Trigger_Light()
	{
        if(HapticStatus == 0)
        {
            return;
        }
        iOSHapticController.instance.TriggerImpactLight();
	}

	public void Trigger_Medium()
	{
        if(HapticStatus == 0)
        {
            return;
        }
        iOSHapticController.instance.TriggerImpactMedium();
	}

	public void Trigger_Heavy()
	{
        if(HapticStatus == 0)
        {
            return;
        }
        iOSHapticController.instance.TriggerImpactHeavy();
	}
}
