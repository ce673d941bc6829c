/*
 * Brick row object with a hit counter shown in a TextMesh. Each ball collision removes one life
 * and plays the food hit animation and a sound; the Food child forwards its own collisions here
 * too. Start sets life from the current score, doubled once when RowsGenerator.isDouble is raised.
 * At zero life the brick spawns a particle and asks its RowObject to destroy itself. Static
 * counters track live bricks and a destruction streak.
 */
using UnityEngine;
using System.Collections;

public class Brick : MonoBehaviour {

    public SpriteRenderer spriteRenderer;
    public TextMesh lifeText;
    public int life;

	private RowObject rowObject;

    public Food[] foodAnimator;
    public Color[] foodColor;

    public TweenScale ts;

    public int index;

    public static int CurrentBrickCount;
    public static int sequenceDestory;

    void Awake()
    {
        // Picks one food visual at random and activates only that one. The same index selects
        // which Food plays the hit animation.
        index = Random.Range(0, foodAnimator.Length);

        for (int i = 0; i < foodAnimator.Length; i++)
        {
            foodAnimator[i].gameObject.SetActive(false);
        }

        foodAnimator[index].gameObject.SetActive(true);



    }

    void Start()
    {
        CurrentBrickCount++;

		rowObject = GetComponent<RowObject>();
        // The first brick to start after isDouble is set consumes the flag, so only that one brick
        // gets double life.
        if (RowsGenerator.isDouble)
        {
            // Example: currentScore 7 gives life 14 when doubled, otherwise 7.
            life = GameData.currentScore * 2;
            RowsGenerator.isDouble = false;
        }
        else
        {
            life = GameData.currentScore;
        }
        
        lifeText.text = life.ToString();        
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.transform.parent.tag == "Ball")
        {
            TakeDamage();
            foodAnimator[index].PlayHit_Animation();
            SoundsManager.instance.PlayBrickHitAudio();
        }
    }

    public void TakeDamage()
    {
        life--;

        // Using <= means a brick that starts with life 0 is destroyed on its first hit.
        if (life <= 0) {
            DestoryObjectDirect();
        }
        else {
			UpdateLifeText(); 
		}
    }

    private Color getTargetColorBasedOnLife()
    {
        return Color.white;
	
    }

    private IEnumerator DamageColorEffect()
    {
		Color targetColor = getTargetColorBasedOnLife();

		float lerper = 0;
		float colorTransitionVelocity = 0.1f;
		while (lerper < 1) {
			lerper += Time.deltaTime / colorTransitionVelocity;
			spriteRenderer.color = Color.Lerp(spriteRenderer.color, targetColor, lerper);
			yield return new WaitForEndOfFrame();
		}
    }

    private void DestoryObjectDirect()
    {
        InstantiateDestroyParticle();
        rowObject.DestroySelf();
        CurrentBrickCount--;
    }

    private IEnumerator DestroyObject()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();


        InstantiateDestroyParticle();       
        rowObject.DestroySelf();
        CurrentBrickCount--;
    }

    private void InstantiateDestroyParticle()
    {
        sequenceDestory++;
        // In this method, only the step from 4 to 5 triggers PlayFrenzy.
        if (sequenceDestory == 5)
        {
            ThemeManager._instance.PlayFrenzy();
        }
       
        GameObject particleObject = (GameObject)Instantiate(NGUI_Manager._instance._3d.FoodExpo_par, transform.position, Quaternion.identity);

        ParticleSystem particle = particleObject.GetComponent<ParticleSystem>();

        particle.startColor = Color.white;

    }

    private void UpdateLifeText()
    {
        lifeText.text = life.ToString();
    }

    private void setHalfBrickRotation()
    {
        int rotationDirection = Random.Range(0, 4);

        // Rotates the brick by 0, 90, 180 or 270 degrees, then zeroes the text's world rotation so
        // the number stays upright.
        transform.Rotate(0, 0, rotationDirection * 90);

        lifeText.transform.eulerAngles = Vector3.zero;
    }

    public void SetColorBasedOnLife()
    {
    }
}
