// Stand-in for iTween (Pixelplacement's tweening library for Unity): only ShakePosition, which the
// game uses to shake the camera at game over.
using UnityEngine;

/// <summary>
/// A shake in progress on its object: each frame the object sits at its original local position
/// plus a random offset within ±amount per axis; when the time is up it is put back exactly and
/// the component removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
    private Vector3 originalPosition;
    private Vector3 amount;
    private float time;
    private float elapsed;
    private bool done;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        if (target == null) return;

        // A second shake on an object already shaking restarts it around the same rest position,
        // so the object still ends where it started.
        iTween shake = target.GetComponent<iTween>();
        if (shake == null || shake.done)
        {
            shake = target.AddComponent<iTween>();
            shake.originalPosition = target.transform.localPosition;
        }

        shake.amount = amount;
        shake.time = time;
        shake.elapsed = 0f;
        shake.done = false;
    }

    void Update()
    {
        if (done) return;

        elapsed += Time.deltaTime;

        if (elapsed >= time)
        {
            transform.localPosition = originalPosition;
            done = true;
            Destroy(this);
            return;
        }

        transform.localPosition = originalPosition + new Vector3(
            UnityEngine.Random.Range(-amount.x, amount.x),
            UnityEngine.Random.Range(-amount.y, amount.y),
            UnityEngine.Random.Range(-amount.z, amount.z));
    }
}
