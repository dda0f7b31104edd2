/*
 * Lets a single finger drag this object sideways through its Rigidbody. A touch that begins on
 * this object's collider records the grab offset. While the finger moves, the object follows at
 * its own height, with x clamped between the bound objects' world positions. Lifting or cancelling
 * the touch, or any touch count other than one, stops the drag.
 */
using UnityEngine;

public class Dragging : MonoBehaviour 
{
	float dist;
	bool dragging = false;
	Vector3 offset; //mouse
	Transform toDrag; //object to drag

    public GameObject rightBound;
    public GameObject leftBound;  

	void FixedUpdate ()
	{
		// Zero fingers or several fingers end any drag in progress.
		if(Input.touchCount != 1)
        {
            dragging = false;
            return;
        }
		
        Vector3 touchWorldPoint;
		Touch touch = Input.touches[0];
		Vector3 pos = touch.position;

		if (touch.phase == TouchPhase.Began) 
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(pos);
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
			{
				toDrag = hit.transform;
				// Depth from the camera to the object along z, used as the z for
				// ScreenToWorldPoint so touches map onto the object's plane.
				dist = hit.transform.position.z - Camera.main.transform.position.z;
				touchWorldPoint = new Vector3(pos.x, pos.y,  dist);
				touchWorldPoint = Camera.main.ScreenToWorldPoint(touchWorldPoint);
				// Keeps the point grabbed under the finger instead of snapping the object's centre
				// to it.
				offset = toDrag.position - touchWorldPoint;
				dragging = true;
			} 
			
		}

		if (dragging && touch.phase == TouchPhase.Moved) 
		{
			// Reads the touch position at the object's depth. The drag offset's y is
			// zeroed so the object keeps its height.
			touchWorldPoint = new Vector3(pos.x, pos.y, dist);
			touchWorldPoint = Camera.main.ScreenToWorldPoint(touchWorldPoint);
			touchWorldPoint.y = toDrag.position.y;
			offset.y = 0;
			Vector3 targetPosition = touchWorldPoint + offset;

            if(targetPosition.x > rightBound.transform.position.x)
            {
                targetPosition.x = rightBound.transform.position.x;
            }

            if(targetPosition.x < leftBound.transform.position.x)
            {
                targetPosition.x = leftBound.transform.position.x;
            }

            toDrag.GetComponent<Rigidbody>().MovePosition(targetPosition);
		}

		if(dragging)
		{
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
				dragging = false;
		}
	}
}
