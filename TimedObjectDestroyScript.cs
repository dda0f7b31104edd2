/*
 * Start runs as a coroutine that waits secondsToStayAlive and then destroys this GameObject.
 */
using UnityEngine;

public class TimedObjectDestroyScript : MonoBehaviour
{
	
	public float secondsToStayAlive = 2.0f;
	
	System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(secondsToStayAlive);
		if(gameObject != null){
			Destroy(gameObject);
		}
	}
	
}
