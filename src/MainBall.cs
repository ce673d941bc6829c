/*
 * Exposes the ball as a static instance; Reset reactivates its game object.
 */
using UnityEngine;

public class MainBall : MonoBehaviour {

    public static MainBall instance;

	// Use this for initialization
	void Awake ()
    {
        instance = this;
	}

    public void Reset()
    {
        gameObject.SetActive(true);
    }
}
