using UnityEngine;

/// <summary>
/// Holds the scene objects the other scripts reach through it (the in-round objects, the continue
/// window, the main menu), writes the score and coin labels, and starts a round from the Play
/// button.
/// </summary>
public class NGUI_Manager : MonoBehaviour
{
    private static NGUI_Manager m_instance;

    public static NGUI_Manager _instance
    {
        get { return m_instance; }
    }

    [System.Serializable]
    public class Setup3D
    {
        // Shown only during a round; GameManager.Start hides them until Play is pressed.
        public GameObject AvailText;
        public GameObject MainBall;
        public GameObject Pointer;

        // Templates copied where a brick, a "+ball" bonus or a coin is hit.
        public GameObject FoodExpo_par;
        public BezierTween ball_Bezier;
        public BezierTween coin_Bezier;
        public ParticleSystem ballParticle;
        public ParticleSystem coinParticle;

        public Camera gameCam;
    }

    [System.Serializable]
    public class ContinueSetup
    {
        public GameObject Window;
        public UISprite bgSprite;
        public UISprite dummySprite;
    }

    [System.Serializable]
    public class MainMenu
    {
        public GameObject Window;
        // One side bar per theme; ThemeManager.ChangeTheme shows the chosen one.
        public GameObject[] Sidebars;
    }

    public Setup3D _3d;
    public ContinueSetup continueSetup;
    public MainMenu mainMenu;

    public UILabel scoreLabel;
    public UILabel coinLabel;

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

        // The saved coins come back when the game loads.
        GameData.Read_Achievement_Data();
    }

    void Start()
    {
        ScoreUpdate(GameData.currentScore);
        CoinUpdate();
    }

    public void ScoreUpdate(int score)
    {
        scoreLabel.text = score.ToString();
    }

    public void CoinUpdate()
    {
        coinLabel.text = GameData.coinCount.ToString();
    }

    /// <summary>
    /// Starts a round: the menu goes away, the ball counter, main ball and pointer come back (no
    /// aim is taken without the pointer), then GameManager resets and starts the game.
    /// </summary>
    public void PlayButton_Click()
    {
        NGUITools.SetActiveSelf(mainMenu.Window, false);

        NGUITools.SetActiveSelf(_3d.AvailText, true);
        NGUITools.SetActiveSelf(_3d.MainBall, true);
        NGUITools.SetActiveSelf(_3d.Pointer, true);

        AudioManager._instance.Play_PlayBtn();

        GameManager.instance.StartGame();
    }
}
