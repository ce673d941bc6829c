/*
 * Represents one horizontal row of row objects, tracked by RowsManager in its rows list. MoveDown
 * slides the row one brick plus spacing lower and destroys the objects flagged for that step.
 * CheckIfEmpty and CheckEmptiness destroy the row once its objects are gone, and isScrollingDown
 * keeps CheckIfEmpty from doing so mid-move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Row : MonoBehaviour
{
    public List<RowObject> rowObjects;
    public bool isScrollingDown;
    public float moveDownVelocity = 1.5f;
    
    private void Awake()
    {
        rowObjects = new List<RowObject>();
    }

    public IEnumerator CheckIfEmpty()
    {
        // Waits first for the row to be filled, so a row created empty is not destroyed before its
        // objects are added.
        while (rowObjects.Count == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        while (rowObjects.Count > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        
        while (isScrollingDown)
        {
            yield return new WaitForEndOfFrame();
        }

        DestroyThisRow();
    }
    
    public void CheckEmptiness()
    {
        if (rowObjects.Count == 0)
        {
            DestroyThisRow();
        }
    }

    public IEnumerator MoveDown()
    {
        isScrollingDown = true;
        
        DestroyObjectThatNeedToBeDestroyedAtRowMoveDown();
        
        Vector2 targetPosition = transform.position;
        targetPosition.y = transform.position.y - RowsGenerator.instance.brickSideSize() - RowsGenerator.instance.spaceBetweenEachBrick;
       
       // Exact equality ends the loop because MoveTowards returns the target itself once it is
       // within one step of it.
       while ( (Vector2)transform.position != targetPosition)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveDownVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        
        // Checked after the move so that a row emptied by the flagged-object pass is destroyed.
        // isScrollingDown is cleared only afterwards.
        CheckEmptiness();
        isScrollingDown = false;
    }

    public void DestroyObjectThatNeedToBeDestroyedAtRowMoveDown()
    {
        // Iterates over a copy so that the loop is unaffected if DestroySelf changes rowObjects.
        List<RowObject> rows = new List<RowObject>(rowObjects);
        
        foreach (var rowObject in rows)
        {
            if (rowObject.hasToBeDestroyedAtNextRowMoveDown)
            {
                rowObject.DestroySelf();
            }
        }
    }

    public bool ContainsBrick()
    {
        bool flag = false;
        foreach (var rowObject in rowObjects)
        {
            if (rowObject.objectType == RowObject.ObjectType.BRICK)
            {
                flag = true;
            }
        }

        return flag;
    }

    public void DestroyThisRow()
    {
        if (gameObject == null)
        {
            return;
        }

        RowsManager.instance.rows.Remove(this);
        Destroy(gameObject);
    }


}
