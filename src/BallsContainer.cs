using UnityEngine;

/// <summary>
/// Parent of the balls in flight: a volley may start only while it is empty.
/// </summary>
public class BallsContainer : MonoBehaviour
{
    public static BallsContainer instance;

    void Awake()
    {
        instance = this;
    }

    public int childCount()
    {
        return transform.childCount;
    }

    public void Reset()
    {
        // Destroy is deferred to end of frame, so childCount stays constant while this runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
