/*
 * Scrolls the material's _ScrollY value each frame, looping over animationTime, with speedMult
 * scaling time.
 */
using UnityEngine;

public class TreeIllusionBgAnimationControl : MonoBehaviour 
{
	
	Renderer m_Renderer;
	
	const string _ScrollX = "_ScrollX";
	const string _ScrollY = "_ScrollY";
	const string _ScrollZoom = "_ScrollZoom";

	public float speedMult = 1.0f;
	public float animationTime = 6.0f;

	void Start () 
	{
		m_Renderer = gameObject.GetComponent<Renderer>();
	}

	void Update ()
	{
		// With animationTime 6, the value falls from 4 to just above -2 and then jumps back to 4.
		m_Renderer.material.SetFloat(_ScrollY, -((Time.time * speedMult) % animationTime) + 4.0f);
	}
}
