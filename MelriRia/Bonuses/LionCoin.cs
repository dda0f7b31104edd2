using System;
using UnityEngine;

namespace MelriRia.Bonuses
{
	/// <summary>
	/// A coin or gem poured in the money jar bonus: tells the bonus when it strikes another coin,
	/// so the bonus can play the clink.
	/// </summary>
	public class LionCoin : MonoBehaviour
	{
		public Action<GameObject> onCoinHit;

		void OnCollisionEnter2D(Collision2D collision)
		{
			if (onCoinHit != null && collision.gameObject.GetComponentInParent<LionCoin>() != null)
			{
				onCoinHit(gameObject);
			}
		}
	}
}
