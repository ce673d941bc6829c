/*
 * Shows an "x" plus a ball count on a TextMesh, refreshed every frame from ShootHandler. After
 * ShootingInitilzie, it shows the remaining ballsToShoot and plays a collapsing scale tween once
 * that reaches zero. When BallsContainer has no children again, it takes Tornado.BallsToDecrese
 * off ammos, refills ballsToShoot and plays the growing tween. Hide and Show are a second,
 * coroutine-driven way to shrink and restore the y scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvailableBallsText : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the object that wakes last is the one other scripts reach.
	/// </summary>
	public static AvailableBallsText instance;

	TextMesh text;
    Vector2 originalScale;

    bool isHidden;

    string textToShow;

    public TweenScale ts;

    bool isShootingStared;

    bool isWaiting;

    private float animationVelocity = 0.4f;

    void Awake () {
        instance = this;
        text = GetComponent<TextMesh> ();
        originalScale = transform.localScale;
    }

    void OnEnable () {
        transform.localScale = originalScale;
    }

    /// <summary>
    /// Puts Update into shooting mode; Update clears the flag itself once ballsToShoot reaches
    /// zero.
    /// </summary>
    public void ShootingInitilzie () {
        isShootingStared = true;
    }
    
    void HideTweenEffect () {
        // Goes from a uniform 0.1 to (0.1, 0, 0), flattening y and z; ResetToBeginning makes the
        // tween start from `from` even if it was already running.
        ts.from.Set (0.1f, 0.1f, 0.1f);
        ts.to.Set (0.1f, 0f, 0f);
        ts.ResetToBeginning ();
        ts.PlayForward ();
    }

    void ShowTweenEffect () {
        ts.from.Set (0.1f, 0f, 0f);
        ts.to.Set (0.1f, 0.1f, 0.1f);
        ts.ResetToBeginning ();
        ts.PlayForward ();
    }

    void Update () {
        if(isShootingStared) {
            textToShow = ShootHandler.instance.ballsToShoot.ToString();
            // The isHidden check makes the hide tween play only once per volley.
            if(!isHidden && ShootHandler.instance.ballsToShoot == 0) {
                isShootingStared = false;
                isHidden = true;
                HideTweenEffect();
            }
        }
        else {
	        if(BallsContainer.instance.childCount() == 0) {
                // isHidden makes this refill run once per hide. For example, ammos 10 with
                // BallsToDecrese 3 gives 7 and ballsToShoot 7, while BallsToDecrese 12 gives -2,
                // which is clamped to 1.
                if(isHidden) {
                    ShootHandler.instance.ammos -= Tornado.BallsToDecrese;
                    if(ShootHandler.instance.ammos <= 0) {
                        ShootHandler.instance.ammos = 1;
                    }
                    Tornado.BallsToDecrese = 0;
                    ShootHandler.instance.ballsToShoot = ShootHandler.instance.ammos;
                    ShowTweenEffect();
                    isHidden = false;
                }
                textToShow = ShootHandler.instance.ammos.ToString();
            }
        }

		text.text = "x" + textToShow;
	}

	public void Hide () {
		// Stopping by name first means a repeated call restarts the coroutine instead of running
		// two copies.
		StopCoroutine ("HideEffect");
        StartCoroutine ("HideEffect");
		Show ();
    }

	public void Show () {
		StopCoroutine ("ShowEffect");
        StartCoroutine ("ShowEffect");
    }

    IEnumerator HideEffect () {
        isHidden = true;
        Vector2 targetScale = new Vector2 (originalScale.x, 0);

        // MoveTowards lands exactly on the target once the remaining distance is within one step,
        // so the loop ends. At 0.4 units per second, a y of 1 takes 2.5 s.
        while ((Vector2)transform.localScale != targetScale) {
            transform.localScale = Vector2.MoveTowards (transform.localScale, targetScale, Time.deltaTime * animationVelocity);
            yield return new WaitForEndOfFrame ();
        }
    }

    IEnumerator ShowEffect () {
        // The scale stays untouched until the container has no children; then HideEffect is
        // stopped so the two loops don't both drive the scale.
        while (BallsContainer.instance.childCount () > 0) {
            yield return new WaitForEndOfFrame ();
        }
        isHidden = false;
        StopCoroutine ("HideEffect");

        while ((Vector2)transform.localScale != originalScale) {
            transform.localScale = Vector2.MoveTowards (transform.localScale, originalScale, Time.deltaTime * animationVelocity);
            yield return new WaitForEndOfFrame ();
        }
    }
}
