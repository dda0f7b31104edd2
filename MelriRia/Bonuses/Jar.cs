using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A jar of the money jar bonus: tells the bonus of every coin (LionCoin) that falls into it.
	/// </summary>
	public class Jar : MonoBehaviour
	{
		public Action<GameObject> onCoinHit;

		void OnCollisionEnter2D(Collision2D collision)
		{
			notifyCoinHit(collision.gameObject);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			notifyCoinHit(other.gameObject);
		}

		private void notifyCoinHit(GameObject other)
		{
			if (onCoinHit != null && other.GetComponentInParent<LionCoin>() != null)
			{
				onCoinHit(other);
			}
		}
	}
}
