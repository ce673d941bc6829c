/*
 * Tags a row item with its kind by probing for known components and caching whichever it finds,
 * and ties it to the Row above it in the hierarchy. DestroySelf unregisters it from that row's
 * list before destroying the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class RowObject : MonoBehaviour {


    public enum ObjectType
    {
        BRICK,
        PLUS,
        COIN,
        HORIZONTALBONUS,
        VERTICALBONUS,
        BOUNCEBONUS,
        TORNADOOBJ,

        NONE
    }

    public Row parentRow;
    public Brick brickComponent;
    public PlusBonus plusComponent;
    public Coin coinComponent;
    public HorizontalBonus horizontalBonusComponent;
    public VerticalBonus verticalBonusComponent;
    public BounceBonus bounceBonusComponent;
    public Tornado tornadoComponent;


    public ObjectType objectType;

    public bool hasToBeDestroyedAtNextRowMoveDown;

	// Use this for initialization
	void Awake ()
    {
        // Stays NONE when no known component is present.
        objectType = ObjectType.NONE;
        GetComponentType();
	}
		
	void Start ()
    {
        // Done in Start rather than Awake because RowsGenerator parents the object only after
        // Instantiate, and Awake has already run by then.
        SetParentRow();
	}


    private void SetParentRow()
    {
        parentRow = GetComponentInParent<Row>();
    }

    public void DestroySelf()
    {
        // Removing from the list first keeps the row's scans from seeing an object whose
        // destruction is still pending.
        parentRow.rowObjects.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Checks run in order and later matches overwrite earlier ones, so an object with both Brick
    /// and Tornado counts as TORNADOOBJ.
    /// </summary>
    private void GetComponentType()
    {
        brickComponent = GetComponent<Brick>();
        if (brickComponent != null)
        {
            objectType = ObjectType.BRICK;
        }
        plusComponent = GetComponent<PlusBonus>();
        if (plusComponent != null)
        {
            objectType = ObjectType.PLUS;
        }
        coinComponent = GetComponent<Coin>();
        if(coinComponent != null)
        {
            objectType = ObjectType.COIN;
        }
        horizontalBonusComponent = GetComponent<HorizontalBonus>();
        if(horizontalBonusComponent != null)
        {
            objectType = ObjectType.HORIZONTALBONUS;
        }
        verticalBonusComponent = GetComponent<VerticalBonus>();
        if(verticalBonusComponent != null)
        {
            objectType = ObjectType.VERTICALBONUS;
        }
        bounceBonusComponent = GetComponent<BounceBonus>();
        if(bounceBonusComponent != null)
        {
            objectType = ObjectType.BOUNCEBONUS;
        }
        tornadoComponent = GetComponent<Tornado>();
        if (tornadoComponent != null)
        {
            objectType = ObjectType.TORNADOOBJ;
        }
    }
}
