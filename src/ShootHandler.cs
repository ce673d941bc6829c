/*
 * Starts a volley when the player releases the mouse button during play while the aim arrow shows
 * and the ball container is empty. Update checks those conditions and clears two shared static
 * counters. The ShootBalls coroutine then spawns and launches the balls one at a time, and Reset
 * can stop a volley partway through.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class ShootHandler : MonoBehaviour
{
    [HideInInspector] public int ballsToShoot;

    public static ShootHandler instance = null;
    public bool isShooting;

    public GameObject BallPrefab;
public static int Totalspring;
    public int ammos = 1;
    /// <summary>
    /// Seconds between balls in a volley. With ammos at 5, balls leave at 0, 0.1, 0.2, 0.3 and 0.4
    /// seconds.
    /// </summary>
    private float shootRatio = 0.1f;
    

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ballsToShoot = ammos;
    }

    void Update()
    {
        if (GameManager.instance.gameState == GameManager.GameState.game &&
            !RowsManager.isScrollingRows && Input.GetMouseButtonUp(0)
            && Arrow.instance.isShowing &&
            BallsContainer.instance.childCount() == 0)
        {
            Brick.sequenceDestory = 0;
            Totalspring = 0;
            AvailableBallsText.instance.ShootingInitilzie();
            StartCoroutine(ShootBalls());
        }
    }

    IEnumerator ShootBalls()
    {
        if (!isShooting)
        {
            ballsToShoot = ammos;
            isShooting = true;
            // Direction is read once, so every ball in the volley flies the same way; the spawn
            // position is read again on each pass.
            Quaternion shootDirection = Pointer.instance.lastRotation;
            for (var i = 0; i < ammos; i++)
            {
                Vector2 pointerPosition = Pointer.instance.transform.position;
                var ballGameObject = Instantiate(BallPrefab, pointerPosition, Quaternion.identity);
                var ball = ballGameObject.GetComponent<Ball>();
                ball.transform.SetParent(BallsContainer.instance.transform);
                ball.Shoot(shootDirection);
                ballsToShoot--;

                yield return new WaitForSeconds(shootRatio);
            }

            Character.instance.HideBallSprite();
            isShooting = false;
        }
    }

    public void Reset()
    {
        // Stopping the coroutine mid-volley leaves isShooting set, so it must be cleared here or
        // ShootBalls would skip every later volley.
        StopAllCoroutines();

        ammos = 1;
        isShooting = false;
    }
}
