/*
 * When a ball touches it, it damages every brick that shares its x position in all rows. It also
 * plays a laser effect and sound, and marks itself for removal at the next row move down.
 */
using UnityEngine;

public class VerticalBonus : MonoBehaviour
{
    private RowObject rowObject;
    private LaserEffect laserEffect;

    void Awake()
    {
        rowObject = GetComponent<RowObject>();
        laserEffect = GetComponent<LaserEffect>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.parent.tag == "Ball")
        {
            DamageAllBricksInColumn();
            laserEffect.TriggerLaserEffect();
            rowObject.hasToBeDestroyedAtNextRowMoveDown = true;
            SoundsManager.instance.PlayLaserAudio();
        }
    }

    private void DamageAllBricksInColumn()
    {
        // Each row's list is copied with ToArray before the loop, and a brick matches only at
        // exactly the same x.
        foreach (var row in RowsManager.instance.rows)
        foreach (var rowObject in row.rowObjects.ToArray())
            if (rowObject.objectType == RowObject.ObjectType.BRICK)
                if (rowObject.transform.position.x == transform.position.x)
                    rowObject.brickComponent.TakeDamage();
    }
}
