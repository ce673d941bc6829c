/*
 * A physics ball whose Rigidbody2D and Collider2D sit on a child object, with collisions forwarded
 * here by BallCollisionListener. FixedUpdate destroys the ball after 5 s without a collision and
 * lifts it after many hits while it moves nearly flat. Balls not parented under "MainBall" run
 * HandleReturnToPointer, which acts once the ball falls below Pointer. The first such ball, when
 * no shooting is going on, is stopped and Pointer moves to it; later balls fly to Pointer and are
 * destroyed. moveToPointer and ApplyTornado set isdone, which ends the FixedUpdate logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {

	public Rigidbody2D rigidBody;
    public Collider2D childCollider;

    /// <summary>
    /// Counts consecutive hits on GameBounds; any other collision resets it.
    /// </summary>
    public int boundOnlyHits;
    public bool collidedWithSomething;

    public string currentBallSpriteName;

    public bool returningToPointer;

    int hitcounter;
    bool isdone;

    /// <summary>
    /// Seconds of fixed time since the last collision.
    /// </summary>
    float idealTimer;

    public TweenPosition tp;
    public TweenScale ts;

    public float velocity = 50;

    float pointerReturnVelocity = 8;

    public Vector2 DisplayVelocity = Vector2.zero;
    
    void Awake () {
        rigidBody = GetComponentInChildren<Rigidbody2D> ();
        childCollider = GetComponentInChildren<Collider2D> ();
    }

    void FixedUpdate () {
        if(isdone) {
            return;
        }
        idealTimer += Time.fixedDeltaTime;

        // Any collision resets this timer, so only a ball that touches nothing for over 5 s is
        // destroyed.
        if(idealTimer > 5) {
            Destroy(gameObject);
        }

        if (rigidBody.velocity == Vector2.zero) {
            return;
        }

        // After 18 hits, a nearly flat ball (|vy| < 0.35) gets a lift: velocity (3, 0.2) becomes
        // (3, 1.3), and counting starts again.
        if(hitcounter < 18) {
            return;
        }
        if ((Mathf.Abs(rigidBody.velocity.y) < 0.35f)) {
            hitcounter = 0;
            rigidBody.velocity = new Vector3(rigidBody.velocity.x, rigidBody.velocity.y + 1.1f);
        }
    }

	void Start () {
		// Needs a parent; balls under an object named "MainBall" never start the return watcher.
		if(transform.parent.name != "MainBall") {
			StartCoroutine(HandleReturnToPointer());
		}
    }

	public void Shoot (Quaternion shootDirection) {
        // Rotates straight up by shootDirection, then scales the force by velocity.
        Vector2 shootDir = shootDirection * Vector2.up;

        rigidBody.AddForce (shootDir * velocity);
    }

    public IEnumerator moveToPointer () {
        isdone = true;
        rigidBody.velocity = Vector2.zero;
        // Moves the child's transform at 8 units per second until it sits exactly on Pointer, then
        // destroys the whole ball.
        while (rigidBody.gameObject.transform.position != Pointer.instance.transform.position) {
            rigidBody.gameObject.transform.position = Vector2.MoveTowards (rigidBody.gameObject.transform.position, Pointer.instance.transform.position, pointerReturnVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame ();
        }
        Destroy(gameObject);
        yield return null;
        
    }

    public void ApplyTornado (Transform Tornadoobj) {
        isdone = true;
        rigidBody.isKinematic = true;
        rigidBody.velocity = Vector2.zero;
        childCollider.enabled = false;
        // Parking the child under the tornado lets the root jump to the child's world position and
        // take the child back without moving it. The position tween then slides the root to the
        // tornado's origin.
        childCollider.transform.parent = Tornadoobj.transform;
        transform.parent = Tornadoobj.transform;
        transform.position = childCollider.transform.position;
        childCollider.transform.parent = transform;
        Vector3 start = transform.localPosition;
        tp.from = start;
        tp.to = Vector3.zero;
        tp.ResetToBeginning ();
        tp.PlayForward ();
    }

    public void ScaleOver () {
        DestroyBall();
    }

    public void DestroyBall () {
        Destroy (gameObject);
    }

	public void OnChildCollisionEnter2D (Collision2D coll) {
        collidedWithSomething = true;
        hitcounter ++;
        idealTimer = 0;
        // Reads the tag from the parent of the object hit, so that object must have a parent.
        if(coll.transform.parent.tag == "GameBounds") {
            boundOnlyHits++;

            // boundOnlyHits isn't reset here, so every further bound hit also raises the static
            // Totalspring. Bouncers stop once it passes 5.
            if(boundOnlyHits >= StuckFixer.instance.maxOnlyBoundHits) {
                ShootHandler.Totalspring++;
                if(ShootHandler.Totalspring > 5) {
                    return;
                }
                StuckFixer.instance.CreateBouncerAtCenterScreen(rigidBody.transform.position.y);
            }
        }
        else {
            boundOnlyHits = 0;
        }
    }

	public void SetBallSpriteFromShop () {
		
	}

	 public IEnumerator HandleReturnToPointer () {
	    while (true) {
            // returningToPointer makes each ball start a return only once.
            if (!returningToPointer) {
                if (rigidBody.transform.position.y < Pointer.instance.transform.position.y) {
                    if (BottomBound.instance.firstBallReturnedToPointer || ShootHandler.instance.isShooting) {
                        if (collidedWithSomething) {
                            returningToPointer = true;
                            StartCoroutine(moveToPointer());
                        }
                    }
                }

                // The first ball below Pointer while no shooting is going on is stopped. If it has
                // collided, Pointer travels to it and the flag sends later balls down the first
                // branch.
                if (rigidBody.transform.position.y < Pointer.instance.transform.position.y && !BottomBound.instance.firstBallReturnedToPointer && !ShootHandler.instance.isShooting) {
                    if (rigidBody != null) {
                        rigidBody.velocity = Vector2.zero;
                    }
                    if (collidedWithSomething) {
                        returningToPointer = true;
						Pointer.instance.StartCoroutine (Pointer.instance.MoveToBall (this));
                        BottomBound.instance.firstBallReturnedToPointer = true;
                    }
                }
            }
            // Checked once per frame for the ball's whole life.
            yield return new WaitForEndOfFrame ();
        }
	}
}
