/*
 * Clamps this object's local position every frame. x stays between the two bound objects' local x,
 * read once in Awake, and y is pinned to its starting height because minY and maxY are equal.
 */
using UnityEngine;

public class DragLimit : MonoBehaviour {
	float minY;
	float maxY;

	float minX;
	float maxX;

	public GameObject leftBound;
	public GameObject rightBound;


	void Awake()
	{
		maxX = rightBound.transform.localPosition.x;
		minX = leftBound.transform.localPosition.x;
		
		minY = this.transform.localPosition.y;
		maxY = minY;
	}

	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = this.transform.localPosition;
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		pos.x = Mathf.Clamp(pos.x, minX, maxX);
		this.transform.localPosition = pos;
	}
}
