/*
 * Spawns a bounce bonus at the horizontal center at the given height and resets every live ball's
 * boundOnlyHits counter to zero.
 */
using UnityEngine;

public class StuckFixer : MonoBehaviour
{
    public static StuckFixer instance;

    public int maxOnlyBoundHits = 10;

    void Awake()
    {
        instance = this;
    }

    public void CreateBouncerAtCenterScreen(float y)
    {
        RowsGenerator.instance.SpawnBounceBonusAtCenterX(y);

        var balls = BallsContainer.instance.GetComponentsInChildren<Ball>();

        foreach (var ball in balls) ball.boundOnlyHits = 0;
    }
}
