/*
 * Forwards each 2D collision on the ball's child physics object to the parent Ball, when one
 * exists.
 */
using UnityEngine;

public class BallCollisionListener : MonoBehaviour {

    Ball ball;

    void Awake () {
        ball = GetComponentInParent<Ball> ();
    }

    void OnCollisionEnter2D (Collision2D coll) {
        if(ball != null) {
            ball.OnChildCollisionEnter2D(coll);
        }
    }

}
