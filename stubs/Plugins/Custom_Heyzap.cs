// Stand-in for the game's bridge to the Heyzap ad network (Custom_Heyzap, wrapping the Heyzap SDK):
// no ad is shown. The banner is reported loaded at once, and a fetched rewarded video counts as
// watched to the end when it is shown; with none ready, the showing is reported failed.
using UnityEngine;

public class Custom_Heyzap : MonoBehaviour
{
    private static Custom_Heyzap m_instance;

    public static Custom_Heyzap instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("Custom_Heyzap").AddComponent<Custom_Heyzap>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Whether a fetched rewarded video is ready to be shown; showing it uses it up. A test may
    /// clear it, as a video that expired before it was shown.
    /// </summary>
    public bool isRewardedVideoReady;

    /// <summary>
    /// The banner "loads" at once, so the game makes room for it now.
    /// </summary>
    public void ShowHeyZapBanner()
    {
        GameManager.instance.BannerLoading_Repostion();
    }

    public void fetchHeyZapRewardedVideo()
    {
        isRewardedVideoReady = true;
    }

    public bool isHeyZapRewardedVideoAvaialble()
    {
        return isRewardedVideoReady;
    }

    public void ShowHeyZapRewarededVideoAd_Continue()
    {
        if (!isRewardedVideoReady)
        {
            ContinueManager._instance.UnSuccessfull_video();
            return;
        }
        isRewardedVideoReady = false;
        ContinueManager._instance.Sucessfull_video();
    }

    /// <summary>
    /// Reports a watched video without showing one, as the game's test button does.
    /// </summary>
    public void TestingSuccesfull()
    {
        ContinueManager._instance.Sucessfull_video();
    }
}
