/*
 * Ends the run when a brick enters this trigger, with a camera shake and a heavy haptic. Any other
 * row object that reaches the trigger is destroyed, and balls are ignored.
 */
using UnityEngine;

public class GameOverBound : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            return;
        }

        if (coll.transform.parent.tag == "Brick")
        {
            if (GameManager.instance.gameState == GameManager.GameState.gameover)
            {
                return;
            }

            // Each axis shakes by 0.0015–0.002 times 1.3 times 40, which is about 0.078 to 0.104
            // units, for 0.32 seconds.
            float val = 1.3f;

            iTween.ShakePosition(NGUI_Manager._instance._3d.gameCam.gameObject,
                new Vector3((Random.Range(0.0015f, 0.002f)*val), (Random.Range(0.0015f, 0.002f)*val), 0)*40f, 0.32f);
            CustomHaptic.instance.Trigger_Heavy();
            GameManager.instance.GameOver(false, false);
        }
        else
        {
            RowObject rowObject = coll.GetComponent<RowObject>();
            if (rowObject != null)
            {
                rowObject.DestroySelf();
            }
        }
    }
}
