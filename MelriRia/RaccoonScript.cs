/*
 * Relays the raccoon sequence's four stages as events (start, start shooting, shots fired,
 * complete), each raised only when it has a subscriber; BowAndArrowBonus handles all four.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class RaccoonScript : MonoBehaviour
	{
		public event Action onRaccoonStart;
		public event Action onRaccoonStartShooting;
		public event Action onRaccoonShotsFired;
		public event Action onRaccoonComplete;

		// Use this for initialization
		void Start()
		{

		}

		public void RaccoonStart()
		{
			if (onRaccoonStart != null)
			{
				onRaccoonStart();
			}
		}

		public void RaccoonStartShooting()
		{
			if (onRaccoonStartShooting != null)
			{
				onRaccoonStartShooting();
			}
		}

		public void RaccoonShotsFired()
		{
			if (onRaccoonShotsFired != null)
			{
				onRaccoonShotsFired();
			}
		}

		/// <summary>
		/// Private, unlike the other three raisers, so other classes cannot call it directly.
		/// </summary>
		private void RaccoonComplete()
		{
			if (onRaccoonComplete != null)
			{
				onRaccoonComplete();
			}
		}


	}

}
