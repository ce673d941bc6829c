/*
 * Chooses a background and a five-frame cat sprite set from four themes, and animates the cat on a
 * sprite renderer through idle, blink, frenzy and sad states. RandomizeTheme or ChangeCat fill
 * activeSprite and start the idle loop. Update then swaps frames on timers and fires a blink every
 * four or five seconds. Frames by index are 0 and 1 alternating in idle, 2 blink, 3 frenzy and 4
 * sad. The object persists across scene loads, and ChangeTheme also toggles main-menu sidebars to
 * match the background.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ThemeManager : MonoBehaviour
{
    private static ThemeManager m_instance;

    public static ThemeManager _instance
    {
        get { return m_instance; }
    }

    public Sprite[] Backgrounds;

    [System.Serializable]
    public class JapanTheme
    {
        [System.Serializable]
        public class Cat
        {
            public Sprite[] sprites;
        }

        public Cat[] cats;
    }
    [System.Serializable]
    public class EnglandTheme
    {
        [System.Serializable]
        public class Cat
        {
            public Sprite[] sprites;
        }

        public Cat[] cats;
    }
    [System.Serializable]
    public class CanadaTheme
    {
        [System.Serializable]
        public class Cat
        {
            public Sprite[] sprites;
        }

        public Cat[] cats;
    }
    [System.Serializable]
    public class ThailandTheme
    {
        [System.Serializable]
        public class Cat
        {
            public Sprite[] sprites;
        }

        public Cat[] cats;
    }

    public CanadaTheme canadaTheme;
    public EnglandTheme englandTheme;
    public JapanTheme japanTheme;
    public ThailandTheme thailandTheme;

    private Sprite[] activeSprite;
    public SpriteRenderer catSpriteRenderer;
    public Image BGImgae;

    /// <summary>
    /// isIdle drives the two-frame loop. Blink, frenzy and sad each clear it, and the ends of blink
    /// and frenzy set it again.
    /// </summary>
    bool isIdle, isBlink, isFrenzy, isSad;
    float idleTimer, blinkTimer, frenzyTimer;
    int idleSpriteIndex;
    float nextBlinkTime;
    /// <summary>
    /// Seconds since the last blink, compared with nextBlinkTime in Update.
    /// </summary>
    float blinkTargetTimer = 5;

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

        // Holds the current cat's five frames. Every copy loop fills exactly five, so each theme's
        // sprites arrays need at least five entries.
        activeSprite = new Sprite[5];
    }

    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so this gives 4 or 5. Because
        // nextBlinkTime starts at zero, the first Update still fires a blink at once and draws the
        // next interval.
        blinkTargetTimer = Random.Range(4, 6);
    }

    public void RandomizeTheme()
    {
        // Gives 0 to 3. The same number picks both the background and the theme, so the two always
        // match.
        int randomCatIndex = Random.Range(0, 4);

        BGImgae.sprite = Backgrounds[randomCatIndex];

        // Gives 0 to 3 for Japan, Canada and Thailand, so those cats arrays need four entries.
        // England draws again below from 0 to 2.
        int index = Random.Range(0, 4);

        if (randomCatIndex == 0)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = japanTheme.cats[index].sprites[i];
            }
        }
        else if (randomCatIndex == 1)
        {
            index = Random.Range(0, 3);
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = englandTheme.cats[index].sprites[i];
            }
        }
        else if (randomCatIndex == 2)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = canadaTheme.cats[index].sprites[i];
            }
        }
        else if (randomCatIndex == 3)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = thailandTheme.cats[index].sprites[i];
            }
        }

        PlayIdle();
    }

    public void PlayIdle()
    {
        // Starting at 1 shows frame 1 now. The first tick in Update shows frame 1 again and wraps
        // the index to 0, and from then on the loop alternates frames 0 and 1 every 0.4 seconds.
        idleSpriteIndex = 1;

        catSpriteRenderer.sprite = activeSprite[idleSpriteIndex];

        // Clearing the timer makes the first idle swap wait a full 0.4 seconds.
        idleTimer = 0;
        isIdle = true;
    }

    public void PlaySad()
    {
        isIdle = false;
        isSad = true;
        isBlink = false;
        isFrenzy = false;

        // Clears isIdle, and the blink and frenzy whose ends set it again, so the idle loop won't
        // paint over the sad frame; isSad is never cleared in this class.
        catSpriteRenderer.sprite = activeSprite[4];
    }

    public void PlayBlink()
    {
        // A sad or frenzied cat keeps its frame; blinking would replace its sprite.
        if (isSad || isFrenzy)
            return;

        blinkTimer = 0f;

        isIdle = false;
        isBlink = true;

        catSpriteRenderer.sprite = activeSprite[2];
    }

    public void PlayFrenzy()
    {
        // Frenzy starts from any state, sad included, and after three seconds Update sets idle
        // again.
        frenzyTimer = 0f;

        isIdle = false;
        isBlink = false;
        isFrenzy = true;

        catSpriteRenderer.sprite = activeSprite[3];
        
    }

    /// <summary>
    /// index selects the theme (0 Japan, 1 England, 2 Canada, 3 Thailand) and catIndex the cat
    /// within it. Any other index keeps the current frames and only restarts idle.
    /// </summary>
    public void ChangeCat(int index,int catIndex)
    {
        if (index == 0)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = japanTheme.cats[catIndex].sprites[i];
            }
        }
        else if (index == 1)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = englandTheme.cats[catIndex].sprites[i];
            }
        }
        else if (index == 2)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = canadaTheme.cats[catIndex].sprites[i];
            }
        }
        else if (index == 3)
        {
            for (int i = 0; i < activeSprite.Length; i++)
            {
                activeSprite[i] = thailandTheme.cats[catIndex].sprites[i];
            }
        }

        PlayIdle();
    }

    public void ChangeTheme(int index)
    {
        

        BGImgae.sprite = Backgrounds[index];

        // Turns off one sidebar per background, then turns on the one at index, so Sidebars needs
        // at least as many entries as Backgrounds.
        for (int i = 0; i < Backgrounds.Length; i++)
        {
            NGUITools.SetActiveSelf(NGUI_Manager._instance.mainMenu.Sidebars[i], false);
        }

        NGUITools.SetActiveSelf(NGUI_Manager._instance.mainMenu.Sidebars[index], true);
    }

    // Update is called once per frame
    void Update()
    {
        blinkTargetTimer += Time.deltaTime;

        // Fires in every state. PlayBlink ignores the call while sad or frenzied, but the interval
        // restarts either way.
        if (blinkTargetTimer > nextBlinkTime)
        {
            blinkTargetTimer = 0f;
            nextBlinkTime = Random.Range(4, 6);

            PlayBlink();
        }

        if (isIdle)
        {
            idleTimer += Time.deltaTime;

            if (idleTimer > 0.4f)
            {
                catSpriteRenderer.sprite = activeSprite[idleSpriteIndex];
                idleSpriteIndex++;
                if (idleSpriteIndex >= 2)
                {
                    idleSpriteIndex = 0;
                }
                idleTimer = 0;
            }
        }

        if (isBlink)
        {
            blinkTimer += Time.deltaTime;
            // Idle resumes after 0.8 seconds. No frame is set here, so the blink frame stays until
            // the next idle tick.
            if (blinkTimer > 0.8f)
            {
                isBlink = false;
                isIdle = true;
            }
        }

        if (isFrenzy)
        {
            frenzyTimer += Time.deltaTime;
            if (frenzyTimer > 3f)
            {
                // Shows the idle frame at once, so the frenzy frame is not held over to the next
                // idle tick.
                catSpriteRenderer.sprite = activeSprite[idleSpriteIndex];
                isFrenzy = false;
                isIdle = true;
            }
        }
    }
}
