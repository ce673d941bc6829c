/*
 * Parents spawned visual effects so Reset can remove them all at once.
 */
using UnityEngine;

public class GraphicEffectsContainer : MonoBehaviour {


    public static GraphicEffectsContainer instance;

	// Use this for initialization
	void Awake () {
        instance=this;

    }
	
	void Start () {
	}

    void Update()
    {
    }


    public void Reset()
    {
        // Destroy is deferred to frame end, so childCount holds steady while this loop runs.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
