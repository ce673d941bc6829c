/*
 * Keeps the list of live rows and drives the turn loop. A coroutine waits for the game state and
 * for every ball to leave the board, then spawns a row, scrolls all rows down, adds a point, plays
 * the score sound and waits for the next shot. rows is appended oldest first, and isGameOver
 * checks rows[0]. The continue, clear and reset paths destroy row objects and then rebuild or
 * empty the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RowsManager : MonoBehaviour {

    public static RowsManager instance;
    public List<Row> rows;
    public static bool isScrollingRows;

    public float moveDownVelocity = 1.5f;

    // Use this for initialization
    void Awake ()
    {
        instance = this;
        rows = new List<Row>();
    }
	
	void Start ()
    {

        StartCoroutine(CheckIfHaveToSpawnNewRow());
	}

    void Update()
    {
    }

    private void CreateNewRow()
    {
        Row temp = RowsGenerator.instance.GenerateRow();
        rows.Add(temp);
      
    }

    private IEnumerator CheckIfHaveToSpawnNewRow()
    {
        while (true)
        {
            //wait until gameState is game
            while (GameManager.instance.gameState != GameManager.GameState.game)
            {
                yield return new WaitForEndOfFrame();
            }

            //wait until the player fired his shoot and the balls are in the board
            while (BallsContainer.instance.childCount() > 0)
            {
                yield return new WaitForEndOfFrame();
            }

            CreateNewRow();
            StartCoroutine(TranslateRowsDown());
            GameData.currentScore++;
            NGUI_Manager._instance.ScoreUpdate(GameData.currentScore);
            AudioManager._instance.Play_Point();



            //wait until all the balls are fired
            while(BallsContainer.instance.childCount() == 0)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator TranslateRowsDown()
    {
        isScrollingRows = true;
        foreach (Row rowComp in rows)
        {
            if (rowComp != null)
            {
                // MoveDown runs on this component, so StopAllCoroutines in Reset also halts row
                // movement.
                StartCoroutine(rowComp.MoveDown());
            }
        }

        // Only the newest row is awaited, assuming all rows share the same move duration; the
        // list is empty once ClearAllRows has run.
        while (rows.Count > 0 && rows[rows.Count-1].isScrollingDown)
        {
            yield return new WaitForEndOfFrame();
        }
        isScrollingRows = false;       
        yield return null;
    }

    public bool isGameOver()
    {
        // With 7 per row, an eighth row pushes past the limit. If rows[0] holds a brick the game
        // ends; otherwise its objects are cleared.
        if (rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
        {
            GameManager.instance.GameOver(false,false);
            return true;
        }
        else if(!rows[0].ContainsBrick() && rows.Count > RowsGenerator.instance.numberOfBrickPerRow)
        {
            // Copied because DestroySelf removes each object from rowObjects.
            List<RowObject> tempRowObjects = new List<RowObject>(rows[0].rowObjects);
            foreach(RowObject rowObj in tempRowObjects)
            {
                rowObj.DestroySelf();
            }
            return false;
        }
        return false;
    }

    public void RefreshBrickColors()
    {
    }

    IEnumerator Continue_Success_Sequence()
    {
        // Destroys up to five rows found under this object, in hierarchy order.
        Row[] allRows = transform.GetComponentsInChildren<Row>();
             for (int i = 0; i < 5; i++)
        {
            if (i < allRows.Length)
            {
                if (allRows[i] != null)
                {
                    Destroy(allRows[i].gameObject);
                }

            }
        }

        // Destroy takes effect at frame end, so waiting lets the next lookup see only the
        // surviving rows.
        yield return new WaitForEndOfFrame();

        rows.Clear();

        allRows = null;
        allRows = transform.GetComponentsInChildren<Row>();
        Debug.Log("Length" + allRows.Length);
        if (allRows.Length > 0)
        {
            for (int i = 0; i < allRows.Length; i++)
            {
                {
                    if (allRows[i] != null)
                    {
                        rows.Add(allRows[i]);
                    }

                }
            }
        }


        // Returning to the game state lets the spawn loop carry on.
        GameManager.instance.gameState = GameManager.GameState.game;
    }

    public void Continue_SuccessFull () {
        // The string form lets a running sequence be stopped, since StopCoroutine by name only
        // affects coroutines started by name.
        StopCoroutine("Continue_Success_Sequence");
        StartCoroutine("Continue_Success_Sequence");

    }

    public void DestroyFirstRow()
    {
        rows[0].DestroyThisRow();
    }

    public void ClearAllRows()
    {
        // Leaves the spawn loop running, unlike Reset.
        isScrollingRows = false;
        Row[] allRows = transform.GetComponentsInChildren<Row>();
        for (int i = 0; i < allRows.Length; i++)
        {
            if (i < allRows.Length)
            {
                if (allRows[i] != null)
                {                 
                    Destroy(allRows[i].gameObject);
                }

            }
        }
        rows.Clear();
    }

    public void Reset()
    {
        // Stops the spawn loop and any row moves before clearing, then starts a fresh loop.
        StopAllCoroutines();
        isScrollingRows = false;
        Row[] allRows = transform.GetComponentsInChildren<Row>();
        for (int i = 0; i < allRows.Length; i++)
        {
            if (i < allRows.Length)
            {
                if (allRows[i] != null)
                {
                    Destroy(allRows[i].gameObject);
                }

            }
        }
        rows.Clear();
        StartCoroutine(CheckIfHaveToSpawnNewRow());
    }
}
