/*
 * Shows one marker per remaining try: after clamping to the array length, the first tries objects
 * are active and the rest hidden.
 */
using UnityEngine;

namespace MelriRia
{
	public class BowTriesBar : MonoBehaviour
	{

		public GameObject[] triesObjects;

		public void SetTries(int tries)
		{
			tries = Mathf.Clamp(tries, 0, triesObjects.Length);

			for (int i = 0; i < tries; i++)
			{
				triesObjects[i].SetActive(true);
			}

			for (int i = tries; i < triesObjects.Length; i++)
			{
				triesObjects[i].SetActive(false);
			}
		}
	}
}
