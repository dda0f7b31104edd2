using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The small popup a machine shows over the reels for an X-of-a-kind line. It shows itself
	/// for displayDuration seconds, then removes itself and raises onComplete, so the machine may
	/// show the next one.
	/// </summary>
	public abstract class AbstractXOfAKindScreen : MonoBehaviour
	{
		public float displayDuration = 2.5f;

		public event Action onComplete;

		private bool completed;

		protected virtual void Start()
		{
			StartCoroutine(showRoutine());
		}

		IEnumerator showRoutine()
		{
			yield return new WaitForSeconds(displayDuration);
			Complete();
		}

		/// <summary>
		/// Ends the popup early (or when its time is up); runs once.
		/// </summary>
		protected void Complete()
		{
			if (completed)
			{
				return;
			}
			completed = true;
			if (onComplete != null)
			{
				onComplete();
			}
			Destroy(gameObject);
		}
	}
}
