using System;
using UnityEngine;

public class GameBounds : MonoBehaviour
{
	// Size of the Game Screen as of Bounds

	public static GameBounds instance;
	public GameObject bottomBound;					// Green shaded Screen
	public GameObject uppderBound; // Upper Green shaded Screen
	public GameObject rightBound;				    // right Green shaded Screen
	public GameObject leftBound;					// left Green shaded Screen

	//Sets the shared instance
	void Awake ()
	{		
		instance = this;
	}

	public Vector2 topLeftCorner()
	{
		// Right edge of the left collider and bottom edge of the upper collider.
		Vector2 topLeft = new Vector2 (leftBound.transform.position.x + leftBoundSize().size.x / 2, uppderBound.transform.position.y - upperBoundSize().size.y / 2);
		return topLeft;
	}

	public float GetWidth(){
		float leftBoundWidth = leftBoundSize ().size.x;
		float rightBoundWidth = rightBoundSize ().size.x;
		// Gap between the side colliders' inner edges, kept positive by Abs. Left at x=-5 and
		// right at x=5, each 2 wide, gives 8.
		float width = Math.Abs (leftBound.transform.position.x + (leftBoundWidth / 2) - (rightBound.transform.position.x - (rightBoundWidth/2)));
		return width;
    }
    public Bounds leftBoundSize()
	{
		return leftBound.GetComponent<BoxCollider2D>().bounds;
	}

	public Bounds rightBoundSize()
	{
		return rightBound.GetComponent<BoxCollider2D>().bounds;
	}

	public Bounds upperBoundSize()
	{
		return uppderBound.GetComponent<BoxCollider2D>().bounds;
	}
}
