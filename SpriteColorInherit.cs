/*
 * Every LateUpdate, copies inheritFrom's color onto this object's SpriteRenderer and tk2dSprite,
 * if they exist. Because it runs after Update, it picks up colour changes made earlier that frame.
 */
using UnityEngine;

public class SpriteColorInherit : MonoBehaviour
{
	[SerializeField] private SpriteRenderer inheritFrom;
	private SpriteRenderer mySprite;
	private tk2dSprite myTk2dSprite;

	void Start ()
	{
		mySprite = GetComponent<SpriteRenderer>();
		myTk2dSprite = GetComponent<tk2dSprite>();
	}
	
	void LateUpdate ()
	{
		if (mySprite != null)
		{
			mySprite.color = inheritFrom.color;
		}

		if (myTk2dSprite != null)
		{
			myTk2dSprite.color = inheritFrom.color;
		}
	}
}
