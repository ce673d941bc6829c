/*
 * Keeps the character at its starting height and depth while copying the Pointer's X each frame,
 * and toggles the main ball's visibility.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public Vector3 originalPosition;
    public static Character instance;
    

    void Awake() {
        instance = this;
        originalPosition = transform.position;
    }

    public void ResetPosition() {
        transform.position = originalPosition;
    }
    
    void Update() {
        // Rebuilding from originalPosition every frame means only X ever moves, and any X set by
        // ResetPosition is replaced on the next Update.
        Vector3 newPosition = originalPosition;
        newPosition.x = Pointer.instance.transform.position.x;
        transform.position = newPosition;
    }

    public void HideBallSprite() {
        MainBall.instance.gameObject.SetActive(false);
    }

    public void ShowBallSprite() {
        MainBall.instance.gameObject.SetActive(true);
    }
}
