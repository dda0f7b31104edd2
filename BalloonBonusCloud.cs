using UnityEngine;
using System;

/// <summary>
/// Gives a background cloud a single random sideways push when it appears.
/// </summary>
public class BalloonBonusCloud : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		//Cloud Random Animation
		Vector2 sidewaysPush = new Vector2 (UnityEngine.Random.Range (-10, 10), 0.0f);
		// x is an int from -10 to 9, times an int from 400 to 499, so the push can be zero.
		GetComponent<Rigidbody2D> ().AddForce (sidewaysPush * UnityEngine.Random.Range (400, 500));
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
