/*
 * Grows and shrinks the aiming arrow while the player drags downward, driven each frame by
 * DragHandler state. Show and Hide replay the same TweenScale between zero and the scale captured
 * in Awake. The isShowing flag makes each of them act once per transition. Pointer.isReflection,
 * which gates the bounce preview, is switched on 0.15 seconds after showing and cleared at once on
 * hide.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public static Arrow instance;

    private Vector2 maxScale;

    public bool isShowing;

    public TweenScale ts;

    private float showVelocity = 2.5f;

    public float dragSensibility = 0.1f;

    void Awake()
    {
        instance = this;
        // Captures the authored scale as the tween's full size before collapsing to zero, so the
        // arrow starts hidden.
        maxScale = transform.localScale;
        transform.localScale = Vector2.zero;       
    }

    public void Reset()
    {
        isShowing = false;
        Pointer.isReflection = false;
    }

    void Update()
    {
        if (DragHandler.instance.isDragging)
        {
            float dragDistance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint();
            bool isDraggingDown = DragHandler.instance.isDraggingDown();

            // Example: with dragSensibility 0.1, any downward drag longer than 0.1 screen pixels
            // counts, so nearly any downward movement shows the arrow.
            if (dragDistance > dragSensibility && isDraggingDown)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
        else
        {
            // Snaps to zero without tweening when no drag is active, and resetting isShowing lets
            // the next drag call Show again.
            isShowing = false;
            transform.localScale = Vector3.zero;
        }
    }

    private void EnableReflection()
    {
        Pointer.isReflection = true;
    }

    public void Show()
    {
        if (!isShowing)
        {
            isShowing = true;
            // Cancelling first keeps at most one EnableReflection pending, so rapid show and hide
            // cycles cannot stack delayed calls.
            this.CancelInvoke("EnableReflection");
            this.Invoke("EnableReflection", 0.15f);
            ts.from = Vector3.zero;
            ts.to = maxScale;
            ts.ResetToBeginning();
            ts.PlayForward();                        
        }
    }

    public void Hide()
    {
        if (isShowing)
        {
            this.CancelInvoke("EnableReflection");
            Pointer.isReflection = false;
            ts.from = maxScale;
            ts.to = Vector3.zero;
            ts.ResetToBeginning();
            ts.PlayForward();
            isShowing = false;
        }
    }
}
