/*
 * Acts as a pickup placed in a row. When a ball's collider enters it, the player gains one ammo, a
 * BallPlus1 prefab is spawned from Resources, and the row object removes itself. The static
 * currentPlusCount is lowered on destroy and set back to zero by GameManager.StartGame.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
public class PlusBonus : MonoBehaviour
{
    public static int currentPlusCount = 0;

    private RowObject rowObject;

    private void Start()
    {
        // Cached here because the trigger handler calls DestroySelf on it when a ball enters.
        this.rowObject = base.GetComponent<RowObject>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            CustomHaptic.instance.Trigger_Light();
            ShootHandler.instance.ammos++;
            this.InstantiatePlusOneText();
            this.rowObject.DestroySelf();
            SoundsManager.instance.PlayPlusOneAudio();
        }
    }

    private void Instantiate_PlusBezier()
    {
        GameObject bezier = (GameObject)Instantiate(NGUI_Manager._instance._3d.ball_Bezier.gameObject, transform.position, Quaternion.identity);

        BezierTween tween = bezier.GetComponent<BezierTween>();
        tween.startPos = transform.position;
        tween.targetPos = Pointer.instance.transform.position;
        tween.StartTween();
    }

    private void InstantiateDestroyParticle()
    {
        GameObject effect = (GameObject)Instantiate(NGUI_Manager._instance._3d.ballParticle.gameObject,
            transform.position, Quaternion.identity);
    }

    private void OnDestroy()
    {
        // Runs on any destruction of this object, including removal along with its row, not only
        // on pickup.
        currentPlusCount--;
    }

    private void InstantiatePlusOneText()
    {
        GameObject effect = (GameObject)Instantiate(Resources.Load("BallPlus1"), transform.position, Quaternion.identity);
    }
}
