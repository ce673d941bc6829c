/*
 * Shows the aiming help line while a drag is active and collapses it to zero scale when no drag is
 * active.
 */
using UnityEngine;

public class HelpLine : MonoBehaviour {
    public static HelpLine instance;

    private SpriteRenderer spriteRenderer;
    private Color helpLineBaseColor;
    private Color helpLineHiddenAlphaColor;

    public float pointerScaleRatio = 0.1f;

    void Awake()
    {
        instance = this;
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        helpLineBaseColor = spriteRenderer.color;
        helpLineHiddenAlphaColor = helpLineBaseColor;
        // Keeps a fully transparent copy of the base sprite colour next to the original.
        helpLineHiddenAlphaColor.a = 0;
    }

	void Update () {
        if (DragHandler.instance.isDragging) {
            float dragDistance = DragHandler.instance.DistanceBetweenStartTouchPointAndCurrentTouchPoint()*1.1f;
            // Example: a 300 pixel drag becomes 330 and is clamped to 260, which gives 26 with the
            // default ratio of 0.1.
            dragDistance = Mathf.Clamp(dragDistance, 0, 260);
            bool isDraggingDown = DragHandler.instance.isDraggingDown();
            // An upward drag leaves the scale as it was.
            if (isDraggingDown) {
                Vector2 newScale = new Vector2(pointerScaleRatio * dragDistance, pointerScaleRatio*dragDistance);
                transform.localScale = newScale;

                transform.localScale = new Vector2(0.85f,0.85f);
            }
        }
        else {
            transform.localScale = Vector3.zero;
        }
	}
}
