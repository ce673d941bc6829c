/*
 * Tracks one drag in screen pixels for the aiming components. They read isDragging, the distance
 * from the start point, the X movement per frame and whether the drag goes down. Input is read
 * only in the game state and only while BallsContainer has no children. While balls are present,
 * any drag is cancelled.
 */
using UnityEngine;

public class DragHandler : MonoBehaviour {
    public static DragHandler instance;

    public bool isDragging = false;

    public Vector2 startTouchPoint;
    public Vector2 currentTouchPoint;
    public Vector2 lastFrameTouchPoint;

    void Awake()
    {
        instance = this;
        // Multi-touch is turned off so only one touch drives the mouse-position input.
        Input.multiTouchEnabled = false;
    }

    public void Reset()
    {
        isDragging = false;
    }
	
	void Update () {
        if(GameManager.instance.gameState == GameManager.GameState.game)
        {
            if (BallsContainer.instance.transform.childCount == 0)
            {
                HandleInput();
            }
            else
            {
                isDragging = false;
            }
        }
	}

    private void HandleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            startTouchPoint = Input.mousePosition;
            currentTouchPoint = startTouchPoint;
            lastFrameTouchPoint = startTouchPoint;
        }

        if (Input.GetMouseButtonUp(0) && isDragging )
        {
            isDragging = false;
            // Clearing the points on release makes later distance queries read zero until the next
            // press.
            startTouchPoint = Vector3.zero;
        }

        if (isDragging)
        {
            lastFrameTouchPoint = currentTouchPoint;
            currentTouchPoint = Input.mousePosition;
        }
        else
        {
            currentTouchPoint = Vector3.zero;
            lastFrameTouchPoint = currentTouchPoint;
        }
    }

    public float DistanceBetweenStartTouchPointAndCurrentTouchPoint()
    {
        return Vector2.Distance(startTouchPoint, currentTouchPoint);
    }

    public float DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis()
    {
        // Positive when the pointer moved left this frame: for example, 300 last frame and 280 now
        // gives 20.
        return lastFrameTouchPoint.x - currentTouchPoint.x;
    }

    public bool isDraggingDown()
    {
        // Screen Y grows upward, so a current point below the start means a downward drag.
        if(startTouchPoint.y > currentTouchPoint.y)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
