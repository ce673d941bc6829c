/*
 * Plays a short four-frame hit flipbook on the food sprite, one frame every 0.05 seconds. It also
 * forwards its own collisions to the parent Brick, so a hit on the food counts as a brick hit.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    public SpriteRenderer foodSpriteRenderer;

	public Sprite[] foodSprites;

	private bool isPlaying = false;	
	private int clipSpriteIndex = 0;
	private float clipTimer = 0;

	private Brick bc;


	void Start () {
        foodSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		bc = transform.parent.GetComponent<Brick>();  
	}

	public void PlayHit_Animation()
	{
		// A hit during playback is ignored rather than restarting the clip.
		if (isPlaying)
			return;
		
		isPlaying = true;
		clipSpriteIndex = 0;	
	}


	void OnCollisionEnter2D(Collision2D coll)
	{
		bc.OnCollisionEnter2D (coll);
	}

	void Update()
	{
		if (!isPlaying)
			return;
		
		clipTimer += Time.deltaTime;
		if (clipTimer > 0.05f)
		{
			

			foodSpriteRenderer.sprite = foodSprites[clipSpriteIndex];
			clipSpriteIndex++;
			// After the fourth frame the sprite returns to frame 0 and playback stops.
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
