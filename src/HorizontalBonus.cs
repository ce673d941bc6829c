/*
 * On a ball hit, damages every brick in its own row, shows the laser and plays its sound, then
 * marks itself for removal.
 */
using UnityEngine;

public class HorizontalBonus : MonoBehaviour
{
    private RowObject rowObject;
    private LaserEffect laserEffect;


	// Use this for initialization
	void Awake ()
    {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag is read from the collider's parent, so the ball's collider sits on a child
        // object.
        if (coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInRow();
            laserEffect.TriggerLaserEffect();

            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayLaserAudio();
        }
    }


    private void DamageAllBricksInRow()
    {
       Row parent = GetComponentInParent<Row>();
       // Loops over a copy because destroyed objects remove themselves from rowObjects.
       foreach (RowObject rO in parent.rowObjects.ToArray())
       {
           if (rO.objectType == RowObject.ObjectType.BRICK)
           {
               rO.brickComponent.TakeDamage();
           }
       }
    }
}
