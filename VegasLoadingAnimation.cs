/*
 * Turns the object about z in whole steps of 360/slices degrees, so it ticks like a spinner;
 * integer division makes 7 slices give 51.
 */
using UnityEngine;

public class VegasLoadingAnimation : MonoBehaviour 
{
	public int slices;
	public float speed;
	private float currentRotation;
	
	void Update ()
	{
		float degreesPerSlice = 360/slices;
		currentRotation += speed * Time.deltaTime;
		float rotation = ((int)(currentRotation / degreesPerSlice))*degreesPerSlice;
		this.transform.localEulerAngles = new Vector3(0,0,rotation);
	}
}
