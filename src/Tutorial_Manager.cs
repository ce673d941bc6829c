/*
 * Shows a tutorial hand-and-circle gesture in a persistent window and keeps a game count stored in
 * PlayerPrefs under "GameCount". The tweens drive each other in a loop. When the hand tween
 * finishes forward, the circle appears, and two seconds later ReverseEffect reverses the hand and
 * restarts the circle. One second after that, the window is shown again. Clearing isEnabled, by a
 * press or a hide call, breaks this loop at its next check.
 */
using UnityEngine;

public class Tutorial_Manager : MonoBehaviour
{
    private static Tutorial_Manager m_instance = null;

    public static Tutorial_Manager _instance
    {
        get { return m_instance; }
    }

   

    public GameObject TutorialWindow;
    public TweenScale handTS;
    public TweenAlpha circleTA;
    public TweenScale cirlceTS;
    public TweenScale circleParent;

    public static bool isEnabled;
    public static int GameCount;

    void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
        else if (m_instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // Read once on awake. Write_Achievement_Data stores the value back under the same key.
        GameCount = PlayerPrefs.GetInt("GameCount", 0);
        
    }

    

    public static void Write_Achievement_Data()
    {
        PlayerPrefs.SetInt("GameCount", GameCount);
    }

    public void Hide_Gesture()
    {
        NGUITools.SetActiveSelf(TutorialWindow, false);
        isEnabled = false;
    }

    public void Show_Hold_Gesture()
    {
        
        isEnabled = true;
        
        NGUITools.SetActiveSelf(TutorialWindow, true);
    }

    public void Hide_Hold_Gesture()
    {
        isEnabled = false;
        NGUITools.SetActiveSelf(TutorialWindow, false);
    }

    public void CircleTweenOver()
    {
        // Only the end of a forward circle fade sends the hand back.
        if (circleTA.direction == AnimationOrTween.Direction.Forward)
        {
            handTS.PlayReverse();
        }
    }

    public void ReverseEffect()
    {
        handTS.PlayReverse();
        cirlceTS.ResetToBeginning();
        circleTA.ResetToBeginning();

       
        
        circleTA.PlayForward();
        cirlceTS.PlayForward();

        if (!isEnabled)
            return;
        
        Invoke("Show_Hold_Gesture", 1);
    }

    public void Update()
    {
        // Any press while the gesture shows hides it and stops the repeat.
        if (isEnabled && Input.GetMouseButtonDown(0))
        {
            isEnabled = false;
            Hide_Hold_Gesture();
        }
    }

    public void HandTweenOver()
    {
        if (handTS.direction == AnimationOrTween.Direction.Forward)
        {
            NGUITools.SetActiveSelf(circleTA.gameObject, true);
            circleParent.ResetToBeginning();
            circleParent.PlayForward();

            if (!isEnabled)
                return;
            
            Invoke("ReverseEffect", 2);
        }
    }
}
