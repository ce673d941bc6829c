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

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.AddComponent<iTween>();
        shake.originalPosition = target.transform.localPosition;
        shake.amount = amount;
        shake.time = time;
    }

    void Update()
    {
        time -= Time.deltaTime;
        if (time <= 0f)
        {
            transform.localPosition = originalPosition;
            Destroy(this);
            return;
        }

        transform.localPosition = originalPosition + new Vector3(
            Random.Range(-amount.x, amount.x),
            Random.Range(-amount.y, amount.y),
            Random.Range(-amount.z, amount.z));
    }
}
