/*
 * Runs the continue panel shown at game over. ShowContinue opens it with Continue and Close
 * buttons and schedules AutoHide after four seconds. Closing, by button or by timeout, ends the
 * game through GameManager.GameOver. Continue hides the buttons, shows a loading object and
 * requests a rewarded video; its result callbacks either resume the game or fall back to the close
 * path.
 */
using UnityEngine;

public class ContinueManager : MonoBehaviour {


	void Start () {
	
	}	

    public bool isContinueAvailable()
    {
		// Continue is offered only when a rewarded video is reported available.
		if (Custom_Heyzap.instance.isHeyZapRewardedVideoAvaialble()) {
			return true;
		}
		return false;
    }


    // Button Panel Start

    public UISprite[] sideBars;

    public GameObject LoadingObject;

    public GameObject ContinueBtn;
    public GameObject CloseBtn;

    public static bool isContinueDone;

    private bool isContinuePressed = false;

    public void ShowContinue()
    {
        isContinueDone = true;

        isContinuePressed = false;

        NGUITools.SetActiveSelf(LoadingObject, false);

        NGUITools.SetActiveSelf(ContinueBtn, true);

        NGUITools.SetActiveSelf(CloseBtn, true);

        NGUITools.SetActiveSelf(NGUI_Manager._instance.continueSetup.Window, true);

        // The panel tint comes from the side bar that matches the selected character's background
        // index. It is then adjusted separately for the background and dummy sprites.
        Color barColor = sideBars[Characters_cls.instance.char_Element[Characters_cls.ScurrentSelected].BackgroundIndex].color;

        NGUI_Manager._instance.continueSetup.bgSprite.color = RDGlobal.Color_DarkenLight(barColor,1.2F);
        NGUI_Manager._instance.continueSetup.dummySprite.color = RDGlobal.Color_DarkenLight(barColor, 1.00f, 0.9F / 1.7f);

        // Both button handlers cancel this invoke, so the timeout fires only when the player does
        // nothing.
        Invoke("AutoHide", 4f);
    }


    public void Cancel_Click()
    {
        // Once Continue is pressed, the timeout and the Close button are ignored until the flag is
        // cleared.
        if (isContinuePressed) return;

        CancelInvoke("AutoHide");

        isContinueDone = true;

        NGUITools.SetActiveSelf(NGUI_Manager._instance.continueSetup.Window, false);

        GameManager.instance.GameOver(true,false);
    }

    public void AutoHide()
    {
        Cancel_Click();
    }

    public void TestSuccesffull()
    {
        Custom_Heyzap.instance.TestingSuccesfull();
    }

    public void ContinueButton_Click()
    {
        CancelInvoke("AutoHide");

        isContinuePressed = true;

        CustomHaptic.instance.Trigger_Light();

        NGUITools.SetActiveSelf(LoadingObject, true);

        NGUITools.SetActiveSelf(ContinueBtn, false);

        NGUITools.SetActiveSelf(CloseBtn, false);

        Custom_Heyzap.instance.ShowHeyZapRewarededVideoAd_Continue();
    }

    public void Sucessfull_video()
    {
        GameManager.instance.ContinueGame();

        NGUITools.SetActiveSelf(NGUI_Manager._instance.continueSetup.Window, false);
    }

    public void UnSuccessfull_video()
    {
        // The video is over, so the close that Continue blocked goes through.
        isContinuePressed = false;
        Cancel_Click();
    }

    // Button Panel End

    private static ContinueManager m_instance = null;

    public static ContinueManager _instance
    {
        get
        {

            // Creates a host object on first access if no instance has registered yet.
            if (m_instance == null)
            {
                GameObject myObjece = new GameObject("ContinueManager");
                m_instance = myObjece.AddComponent<ContinueManager>();

            }

            return m_instance;
        }
    }

    void Awake()
    {


        // The first instance to wake is kept. Later ones destroy their own object.
        if (m_instance == null)
        {

            m_instance = this;


        }
        else if (m_instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);


    }
}
