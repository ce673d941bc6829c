/*
 * Plays a quick laser flash: the sprite is shown, its width grows from zero to its original scale
 * over enlargementTime seconds, and then it is hidden again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserEffect : MonoBehaviour {

    public SpriteRenderer laserSprite;
    private Vector2 originalScale;
    private float enlargementTime = 0.07f;
	// Use this for initialization
	void Awake ()
    {
        // Captures the scale set in the scene before anything shrinks it; it is the animation's
        // target.
        originalScale = laserSprite.gameObject.transform.localScale;
        laserSprite.enabled = false;
	}
	
	void Start ()
    {
	}

    void Update()
    {
    }

    public void TriggerLaserEffect()
    {
        // Restarting mid-flash resets the width to zero instead of running two animations at once.
        StopAllCoroutines();
        StartCoroutine(LaserEffectAnimation());
    }


    public IEnumerator LaserEffectAnimation()
    {
        laserSprite.enabled = true;
        Vector2 scale = originalScale;
        scale.x = 0;
        laserSprite.transform.localScale = scale;

        float lerper = 0;
        while(lerper < 1)
        {
            lerper += Time.deltaTime / enlargementTime;
            laserSprite.transform.localScale = Vector2.Lerp(scale, originalScale, lerper);

            yield return new WaitForEndOfFrame();
        }

        laserSprite.enabled = false;
    }

}
