using UnityEngine;

/// <summary>
/// The start and the end of a round on the game's side: the score reset, the save, and the way
/// back to the menu.
/// </summary>
public class GameLogic : MonoBehaviour
{
    private static GameLogic m_instance;

    public static GameLogic _instance
    {
        get { return m_instance; }
    }

    void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
        else if (m_instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void ResetData()
    {
        GameData.currentScore = 0;
        NGUI_Manager._instance.ScoreUpdate(0);
    }

    /// <summary>
    /// Saves the coins, hides the in-round objects and brings the menu back, so Play starts the
    /// next round.
    /// </summary>
    public void GameOver()
    {
        GameData.Write_Achievement_Data();

        NGUITools.SetActiveSelf(NGUI_Manager._instance._3d.AvailText, false);
        NGUITools.SetActiveSelf(NGUI_Manager._instance._3d.MainBall, false);
        NGUITools.SetActiveSelf(NGUI_Manager._instance._3d.Pointer, false);

        NGUITools.SetActiveSelf(NGUI_Manager._instance.mainMenu.Window, true);
    }
}
