/*
 * Turns a row object into a bumper. Any ball touching its trigger is thrown in one of five random
 * directions, and the object marks itself for removal at the next row move-down.
 */
using UnityEngine;

public class BounceBonus : MonoBehaviour {

    private RowObject rowObject;

    void Awake() {
        rowObject = GetComponent<RowObject>();
        rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.transform.parent.tag == "Ball") {
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            Ball ball = coll.transform.parent.GetComponent<Ball>();
            SetRandomBallDirection(ball);
            SoundsManager.instance.PlayBounceAudio();
        }
    }

    private void SetRandomBallDirection(Ball ball) {
        int directionType = Random.Range(0, 5);
        // Velocity is zeroed before AddForce so the new direction replaces the ball's motion
        // instead of adding to it.
        ball.rigidBody.velocity = Vector2.zero;
        if (directionType == 0) {
            ball.rigidBody.AddForce(Vector2.up * ball.velocity);
        }
        else if (directionType == 1) {
            // Diagonals divide by 1.5 because up plus right has a length of about 1.41, which
            // keeps the force close to ball.velocity in size.
            ball.rigidBody.AddForce((Vector2.up + Vector2.right) * ball.velocity / 1.5f);
        }
        else if (directionType == 2) {
            ball.rigidBody.AddForce((Vector2.up + Vector2.left) * ball.velocity / 1.5f);
        }
        else if (directionType == 3) {
            // The small downward part keeps sideways throws from being exactly horizontal.
            ball.rigidBody.AddForce((Vector2.left + Vector2.down * 0.1f) * ball.velocity);
        }
        else {
            ball.rigidBody.AddForce((Vector2.right + Vector2.down * 0.1f) * ball.velocity);
        }
    }
}
