/*
 * Aims the launch pointer. While dragging, horizontal finger movement rotates it around Z; on
 * release it snaps back upright. When isReflection is set, FixedUpdate casts a ray along the
 * pointer's up direction and places ExtendedLine at the hit as a bounce preview. MoveToBall slides
 * the pointer sideways to a returned ball, then shows the ball sprite and destroys that ball.
 */
using UnityEngine;
using System.Collections;

public class Pointer : MonoBehaviour
{

    public static Pointer instance = null;

    public Quaternion lastRotation;

    private LineRenderer lineRenderer;

    public Transform ExtendedLine;

    public static bool isReflection = false;

    private float rotationSensibility = 0.3f;
    private float rotationLimit = 0.7f;

    private float moveToPointerVelocity = 10;

    public float distance = 100f;

    void Awake()
    {
        instance = this;
        lineRenderer = GetComponent<LineRenderer>();
    }

    void FixedUpdate()
    {
        // The extended line is hidden on every physics step and re-enabled only on a hit, so it
        // disappears as soon as the ray misses.
        ExtendedLine.gameObject.SetActive(false);
        if (!isReflection) return;

        ExtendedLine.gameObject.SetActive(false);
        Vector2 direction = transform.TransformDirection(Vector2.up);
        Vector2 transformPosition = transform.position;
        // The mask 1 << 11 limits the ray to colliders on layer 11, up to distance units away.
        RaycastHit2D hit = Physics2D.Raycast(transformPosition, direction, distance, 1 << 11);

        if (hit.collider != null)
        {
            ExtendedLine.gameObject.SetActive(true);
            Vector2 pointerPosition = transform.position;
            // Vector2.Reflect mirrors the incoming direction about the surface normal at the hit
            // point.
            Vector2 newDirection = Vector2.Reflect(hit.point - pointerPosition, hit.normal);
            Vector2 finalPosition = hit.point + newDirection * 5;

            // Signed, from -180 to 180 degrees, so a line bounced downward points down.
            float angle = Vector2.SignedAngle(Vector2.right, newDirection);
     
            ExtendedLine.transform.localRotation = Quaternion.Euler(0, 0, angle);

            ExtendedLine.transform.position = hit.point;

        }       
    }

    void Update()
    {
        if (DragHandler.instance.isDragging)
        {
            float distance = DragHandler.instance.DistanceBetweenLastFrameAndNewFrameMousePositionOnXAxis();
            // Example: moving the finger 10 pixels left gives distance 10 and rotationSpeed -3, so
            // the Z angle changes by -4.2 degrees this frame.
            float rotationSpeed = -(distance * rotationSensibility);
            Quaternion newRotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + rotationSpeed * 1.4f);
           
            // This compares the quaternion's z component, not degrees. For a pure Z rotation that
            // component is sin(angle/2), so 0.7 matches about 89 degrees.
            if (newRotation.z < rotationLimit)
            {
                transform.rotation = newRotation;
            }


            lastRotation = transform.rotation;
        }
        else
        {
            // Releasing the drag also turns the reflection preview off.
            isReflection = false;
            transform.rotation = Quaternion.identity;
        }
    }

    public IEnumerator MoveToBall(Ball ball)
    {
        // The loop ends on exact equality. This works because MoveTowards lands exactly on the
        // target once it is within this frame's step of 10 units per second.
        while (transform.position.x != ball.rigidBody.transform.position.x)
        {

            Vector2 targetPosition = transform.position;
            targetPosition.x = ball.rigidBody.transform.position.x;
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveToPointerVelocity * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        Character.instance.ShowBallSprite();
        BottomBound.instance.firstBallReturnedToPointer = true;
        ball.DestroyBall();
    }
}
