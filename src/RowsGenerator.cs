/*
 * Builds each new row at the top of the board. It shuffles the slot order, asks
 * GetObjectTypeToSpawn what goes in each slot, loads the matching prefab from Resources and places
 * it at the computed brick size. The static counters are per-row state: GenerateRow zeroes them
 * and the per-slot calls update them. Spawn choices also read score, ammo and board-wide counts
 * held by other classes.
 */
using System.Collections.Generic;
using UnityEngine;

public class RowsGenerator : MonoBehaviour {

    /// <summary>
    /// Per-row tallies. ballSequenceCount counts plus bonuses chosen, loopCount counts slots
    /// decided, and brickCount counts brick-band picks, even those later turned to empty.
    /// </summary>
    public static int ballSequenceCount = 0;
    public static int doubleSequenceCount = 0;
    public static int loopCount = 0;
    public static int emptyCount = 0;
    public static int brickCount = 0;
    public static int doubleBrickCount = 0;
    public static bool islastTwoFood = false;
    public static bool isDouble = false;


    /// <summary>
    /// A shuffled order of slot indexes 0 to 6. Slot i goes to column randomList[i], so
    /// numberOfBrickPerRow must not exceed 7.
    /// </summary>
    public static List<int> randomList = new List<int>();


    public static RowsGenerator instance;

    public Vector2 calculatedBrickScale;

    public enum RowObjectType
    {
        empty = 0,
        brick = 1,
        halfBrick = 2,
        plusBonus = 3,
        horizontalBouns = 4,
        verticalBonus = 5,
        bounceBonus = 6,
        coinBonus = 7,
        tornadoobj=8
    }

    public GameObject RowPrefab;

    public int numberOfBrickPerRow = 7;
    public float spaceBetweenEachBrick = 0.05f;

    private int emptySpawnProbability;

    private int brickSpawnProbability = 35;
    private int plusBonusSpawnProbability = 87;
    private int coinBonusSpawnProbability = 97;
    private int totalprob = 100;



	// Use this for initialization
	void Awake ()
    {
        instance = this;
        calculatedBrickScale = CalculateBrickScaleBasedOnNumberOfBricksPerRow();
    }

    public void RandomizeList()
    {
        randomList.Clear();
        for (int i = 0; i < 7; i++)
        {
            // Integer Random.Range excludes the maximum, so slots run 0 to 6. Rejecting taken
            // slots yields a permutation of all seven.
            int slot = Random.Range(0, 7);
            while (randomList.Contains(slot))
            {
               
                slot = Random.Range(0, 7);
            }
            randomList.Add(slot);
                
        }
    }

    public Row GenerateRow()
    {
        RandomizeList();
        ballSequenceCount = 0;
        doubleSequenceCount = 0;
        loopCount = 0;
        brickCount = 0;
        emptyCount = 0;
        doubleBrickCount = 0;
        isDouble = false;
        GameObject newRow = (GameObject)Instantiate(RowPrefab);
        Row newRowComponent = newRow.GetComponent<Row>();
        newRowComponent.transform.SetParent(transform);
        

        Vector3 newPosition = newRowComponent.transform.position;
        // Centres the row half a brick plus one gap below the board's top edge.
        newPosition.y = GameBounds.instance.topLeftCorner().y - brickSideSize()/2 - spaceBetweenEachBrick;

        
        newRowComponent.transform.position = newPosition;

        for (int i = 0; i < numberOfBrickPerRow; i++)
        {
            RowObjectType objectTypeToSpawn = GetObjectTypeToSpawn();

           
            

            GameObject newBrick = null;
            if (objectTypeToSpawn == RowObjectType.brick)
            {
                newBrick = (GameObject)Resources.Load("Brick");
               
            }
            if (objectTypeToSpawn == RowObjectType.halfBrick)
            {
                newBrick = (GameObject)Resources.Load("HalfBrick");
            }
            if (objectTypeToSpawn == RowObjectType.plusBonus)
            {
                newBrick = (GameObject)Resources.Load("PlusBonus");
            }
            if (objectTypeToSpawn == RowObjectType.horizontalBouns)
            {
                newBrick = (GameObject)Resources.Load("HorizontalBonus");
            }
            if (objectTypeToSpawn == RowObjectType.verticalBonus)
            {
                newBrick = (GameObject)Resources.Load("VerticalBonus");
            }
            if (objectTypeToSpawn == RowObjectType.bounceBonus)
            {
                newBrick = (GameObject)Resources.Load("BounceBonus");
            }
            if (objectTypeToSpawn == RowObjectType.coinBonus)
            {
                newBrick = (GameObject)Resources.Load("Coin");
            }
            if (objectTypeToSpawn == RowObjectType.tornadoobj)
            {
                newBrick = (GameObject)Resources.Load("Torando");
            }

            if (newBrick != null)
            {
                newBrick = (GameObject)Instantiate(newBrick);
                RowObject rowComponent = newBrick.GetComponent<RowObject>();

               

                Vector2 newBrickPosition = new Vector2();

                // Scale and position are set in world space before parenting, and SetParent keeps
                // the world position by default.
                rowComponent.transform.localScale = calculatedBrickScale;

                // Column centre measured from the left edge. With width 7.4, gap 0.05 and 7 per
                // row, the side is 1.0, so column 0 is at left + 0.55 and column 6 at left + 6.85.
                newBrickPosition.x = GameBounds.instance.topLeftCorner().x + brickSideSize() / 2 + spaceBetweenEachBrick + ((brickSideSize() + spaceBetweenEachBrick) * randomList[i]);

                newBrickPosition.y = newRowComponent.transform.position.y;
                rowComponent.transform.position = newBrickPosition;
                newRowComponent.rowObjects.Add(rowComponent);
                rowComponent.transform.SetParent(newRowComponent.transform);
            }
        }

        

        return newRowComponent;
    }

    public float brickSideSize()
    {
        
        // A row holds n bricks and n + 1 gaps, one at each edge and one between neighbours; the
        // bricks share the rest of the width.
        int loops = numberOfBrickPerRow + 1;
        return (GameBounds.instance.GetWidth() - (spaceBetweenEachBrick * loops)) / numberOfBrickPerRow;
    }

    private Vector2 CalculateBrickScaleBasedOnNumberOfBricksPerRow()
    {
        GameObject temp = (GameObject)Resources.Load("Brick");
        temp = (GameObject)Instantiate(temp);
        // The temporary brick is parked far off-screen while its sprite is measured.
        temp.transform.position = new Vector3(10000, 10000, 10000);
        Brick tempBrick = temp.GetComponent<Brick>();

        Vector2 tempBrickScale = new Vector2();

        float sideSizeGoal = brickSideSize();
        // Scales so the rendered width equals the target side: scale 1, sprite width 0.5 and
        // target 1.0 give 2. Y copies x so bricks stay square.
        tempBrickScale.x = (tempBrick.transform.localScale.x * sideSizeGoal) / tempBrick.spriteRenderer.bounds.size.x;
        tempBrickScale.y = tempBrickScale.x;

        Destroy(tempBrick.gameObject);
        return tempBrickScale;
    }

    /// <summary>
    /// Decides one slot through checks in priority order, each returning early: ball shortage,
    /// forced brick, rare tornado, then a banded draw on a.
    /// </summary>
    public RowObjectType GetObjectTypeToSpawn()
    {
        loopCount++;
        RowObjectType rowobjecttype = 0;
        int mn = 1;
        int mx = 6;
        // Board-wide brick ceiling used in the brick band, raised from 27 to 32 once the score
        // passes 40.
        int max = 27;
        if (GameData.currentScore > 40)
        {
            max = 32;
        }
        // Default draw 0 to 100: 0-24 empty, 25-31 coin, 32-83 brick, 84-100 plus bonus.
        int a = Random.Range(0,101);
        // A score above balls plus pending plus bonuses forces a plus bonus while fewer than three
        // have been chosen this row.
        if (GameData.currentScore > ShootHandler.instance.ammos + PlusBonus.currentPlusCount && ballSequenceCount < 3)
        {
            ballSequenceCount++;
            PlusBonus.currentPlusCount++;
            rowobjecttype = RowObjectType.plusBonus;
            return rowobjecttype;
        }
        if (ShootHandler.instance.ammos + PlusBonus.currentPlusCount > GameData.currentScore)
        {
            // With a ball surplus the draw becomes 0 to 82, which drops the plus band.
            a = Random.Range(0, 83);
        }
        // From the sixth slot on, bricks are forced while at most one brick-band pick has been
        // counted, so the last slots make up for a row short on bricks.
        if (loopCount >= 6 && brickCount <= 1)
        {
            brickCount++;
            rowobjecttype = RowObjectType.brick;
            return rowobjecttype;
        }
        // Range(0, 25) == 1 is a 1 in 25 chance. It is allowed only when no tornado is present and
        // the score is 10 or more.
        if (Random.Range(0, 25) == 1 && Tornado.currentCount < 1 && GameData.currentScore >= 10)
        {
            Tornado.currentCount++;
            rowobjecttype = RowObjectType.tornadoobj;
            return rowobjecttype;
        }

        if (PlusBonus.currentPlusCount >= 7)
        {
            // With seven or more pending plus bonuses the draw is 30 to 86, overriding the
            // ball-surplus range. That removes the empty band and leaves mostly bricks.
            a = Random.Range(30, 87);
        }
        if (a >= 0 && a <= 24)
        {
            rowobjecttype = RowObjectType.empty;
            return rowobjecttype;
        }
        if(a >= 25 && a <=
            31)
        {
            rowobjecttype = RowObjectType.coinBonus;
            // Caps coins at three; past that the slot is left empty.
            if (Coin.currentCoinCount >= 3)
            {
                rowobjecttype = RowObjectType.empty;
            }
            return rowobjecttype;
        }
        if (a >= 32 && a <= 83)
        {
            brickCount++;
            
            rowobjecttype = RowObjectType.brick;
            // A 1 in 8 chance to flag a double brick, at most twice per row. The static isDouble
            // stays set until the next GenerateRow.
            if (Random.Range(0, 8) == 1 && doubleBrickCount < 2)
            {
                isDouble = true;
                doubleBrickCount++;
            }
            // Because brickCount is incremented first, the sixth and later brick-band picks in a
            // row become empty.
            if (brickCount >= mx)
            {
                rowobjecttype = RowObjectType.empty;
            }

            // Too many bricks on the board thins the row once three brick-band picks have been
            // counted.
            if (Brick.CurrentBrickCount > max && brickCount >= 3)
            {
                rowobjecttype = RowObjectType.empty;
            }
            return rowobjecttype;
        }
        if (a >= 84 && a <= 100)
        {
            ballSequenceCount++;
            rowobjecttype = RowObjectType.plusBonus;
            PlusBonus.currentPlusCount++;
            return rowobjecttype;
        }
        
        return rowobjecttype;       

        
    }

    /// <summary>
    /// Wraps one bounce bonus in its own row at height y and a random x between -1.2 and 1.2. It
    /// registers the row with RowsManager itself.
    /// </summary>
    public void SpawnBounceBonusAtCenterX(float y)
    {
        GameObject newRow = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Row"));
        Row newRowComponent = newRow.GetComponent<Row>();
        newRowComponent.transform.SetParent(transform);

        GameObject newBounceBonus = (GameObject)Resources.Load("BounceBonus");
        newBounceBonus = (GameObject)Instantiate(newBounceBonus);
        RowObject rowObjectComponent = newBounceBonus.GetComponent<RowObject>();



        Vector2 newBrickPosition = new Vector2();

        rowObjectComponent.transform.localScale = calculatedBrickScale;

        newBrickPosition.x = Random.Range(-1.2f,1.2f);

        newBrickPosition.y = y;
        rowObjectComponent.transform.position = newBrickPosition;
        newRowComponent.rowObjects.Add(rowObjectComponent);
        

        rowObjectComponent.transform.SetParent(newRowComponent.transform);
        RowsManager.instance.rows.Add(newRowComponent);
      
    }



    public bool HaveToSpawnBrick()
    {

        int a = Random.Range(0, 100);
        if(a < brickSpawnProbability)
        {
            return true;
        }
        else
            return false;
    }

}
