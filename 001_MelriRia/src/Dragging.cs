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
		// Any number of touches other than one cancels dragging.
		if(Input.touchCount != 1)
        {
            dragging = false;
            return;
        }
		
        Vector3 v3;
		Touch touch = Input.touches[0];
		Vector3 pos = touch.position;

		if (touch.phase == TouchPhase.Began) 
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(pos);
			// A drag starts only when the touch begins on this object.
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
			{
				toDrag = hit.transform;
				dist = hit.transform.position.z - Camera.main.transform.position.z;
				v3 = new Vector3(pos.x, pos.y,  dist);
				v3 = Camera.main.ScreenToWorldPoint(v3);
				offset = toDrag.position - v3;
				dragging = true;
			} 
			
		}

		if (dragging && touch.phase == TouchPhase.Moved) 
		{
			// Reads the touch position at the object's depth. The drag offset's y is
			// zeroed so the object keeps its height.
			v3 = new Vector3(pos.x, pos.y, dist);
			v3 = Camera.main.ScreenToWorldPoint(v3);
			v3.y = toDrag.position.y;
			offset.y = 0;
			Vector3 temp = v3 + offset;

            // Clamps the target to the bounds' world x before moving it through the Rigidbody.
            if(temp.x > rightBound.transform.position.x)
            {
                temp.x = rightBound.transform.position.x;
            }

            if(temp.x < leftBound.transform.position.x)
            {
                temp.x = leftBound.transform.position.x;
            }

            toDrag.GetComponent<Rigidbody>().MovePosition(temp);
		}

		if(dragging)
		{
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
				dragging = false;
		}
	}
}
