/*
 * Flashes blinkShades on for 0.2 s after random pauses of 0.5–3 s, repeating for the object's
 * lifetime. BlinkForSeconds stops that loop, holds the shades on for the given time and then
 * starts a new loop.
 */
using UnityEngine;
using System;
using System.Collections;

public class RandomBlink : MonoBehaviour
{
	public GameObject blinkShades;

	Coroutine mainBlinkCoroutine;

	void Start()
	{
		mainBlinkCoroutine = StartCoroutine(BlinkRoutine());
	}
	private IEnumerator BlinkRoutine()
	{
		while(true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 3f));
			blinkShades.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			blinkShades.SetActive(false);
		}
	}

	public void BlinkForSeconds(float seconds)
	{
		StartCoroutine(blinkForSecondsRoutine(seconds));
	}

	private IEnumerator blinkForSecondsRoutine(float seconds)
	{
		// Stopping by the stored handle works because each restart below saves its new handle in
		// mainBlinkCoroutine.
		StopCoroutine(mainBlinkCoroutine);
		blinkShades.SetActive(true);
		yield return new WaitForSeconds(seconds);
		blinkShades.SetActive(false);
		mainBlinkCoroutine = StartCoroutine(BlinkRoutine());
	}
}
