/*
 * Loops a four-frame food animation. On first contact with a ball, it applies the tornado to that
 * ball, plays sound, haptics and a scale tween, and spawns a coin text. When the tween ends,
 * ScaleTweenOver decrements the shared count and removes the row object.
 */
using UnityEngine;

public class Tornado : MonoBehaviour
{
    public SpriteRenderer foodSpriteRenderer;
    public Sprite[] foodSprites;
    private int clipSpriteIndex;
    private float clipTimer;
    public float FrameTime = 0.1f;
    private bool isPlaying;
    /// <summary>
    /// Shared by all tornadoes. This class only decrements it, once per tornado when its tween
    /// ends.
    /// </summary>
    public static int currentCount = 0;
    Brick bc;
    public TextMesh availabelText;
    public TweenScale ts;
    bool isDone;
    RowObject rowObject;

    public static int BallsToDecrese;

    void Start()
    {
        rowObject = GetComponent<RowObject>();
    }

    public void ScaleTweenOver()
    {
        currentCount--;
        rowObject.DestroySelf();
    }

    public void PlayHit_Animation()
    {
        if (isPlaying)
            return;

        isPlaying = true;
        clipSpriteIndex = 0;
    }

    void InstantiatePlusOneText()
    {
        GameObject plusOneObject =
            (GameObject)Instantiate(Resources.Load("CoinPlus2"), transform.position, Quaternion.identity);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // isDone makes each tornado react to only one ball, even though the trigger keeps firing.
        if (isDone)
            return;

        // The ball's collider sits on a child object, so the tag is read from its parent.
        if (coll.transform.parent.tag == "Ball")
        {
            AudioManager._instance.Play_Swirl();
            coll.transform.parent.GetComponent<Ball>().ApplyTornado(transform);
            ts.Play();
            isDone = true;

            InstantiatePlusOneText();

            CustomHaptic.instance.Trigger_Light();
            
            // Counted only when a volley fires two or more balls.
            if (ShootHandler.instance.ammos >= 2)
            {
                BallsToDecrese ++;
            }
        }
    }

    void Update()
    {
        clipTimer += Time.deltaTime;

        if (clipTimer > FrameTime)
        {
            foodSpriteRenderer.sprite = foodSprites[clipSpriteIndex];
            clipSpriteIndex++;

            // Wraps after frame 3 and shows frame 0 at once, so foodSprites needs four entries.
            // isPlaying is cleared on each wrap.
            if (clipSpriteIndex >= 4)
            {
                clipSpriteIndex = 0;
                isPlaying = false;
                foodSpriteRenderer.sprite = foodSprites[clipSpriteIndex];
            }

            clipTimer = 0;
        }
    }
}
