using UnityEngine;

/// <summary>
/// Sits on the bottom wall and remembers whether a ball of the last volley is already back: the
/// first ball back moves the pointer, the later ones fly to it.
/// </summary>
public class BottomBound : MonoBehaviour
{
    public static BottomBound instance;

    public bool firstBallReturnedToPointer;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // A new volley is being fired: no ball of it is back yet. Balls only set the flag once
        // shooting is over, so clearing it while shooting loses nothing.
        if (ShootHandler.instance.isShooting)
        {
            firstBallReturnedToPointer = false;
        }
    }
}
