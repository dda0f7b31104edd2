using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A trail chest opening: the closed chest shows, opens, and its reward counts up; the collect
	/// button then appears. Collect closes the screen and runs onCollect.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class PandaTrailTreasureChestScreen : MonoBehaviour
	{
		public GameObject closedChest;
		public GameObject openChest;
		public TMPro.TextMeshPro rewardText;
		public tk2dUIItem collectButton;
		public float openDelay = 1f;
		public float countUpDuration = 1.5f;

		public Action onCollect;

		private bool collected;

		/// <summary>
		/// Runs the chest's sequence; the collect button is live once it ends.
		/// </summary>
		public IEnumerator runTreasureWinSequence(long reward)
		{
			collectButton.gameObject.SetActive(false);
			if (openChest != null)
			{
				openChest.SetActive(false);
			}
			yield return new WaitForSeconds(openDelay);

			if (closedChest != null)
			{
				closedChest.SetActive(false);
			}
			if (openChest != null)
			{
				openChest.SetActive(true);
			}

			float elapsed = 0f;
			while (elapsed < countUpDuration)
			{
				elapsed += Time.deltaTime;
				long shown = (long)(reward * Mathf.Clamp01(elapsed / countUpDuration));
				if (rewardText != null)
				{
					rewardText.text = Tools.getNumericFormatString(shown);
				}
				yield return null;
			}
			if (rewardText != null)
			{
				rewardText.text = Tools.getNumericFormatString(reward);
			}

			collectButton.gameObject.SetActive(true);
			collectButton.OnClick += collect;
		}

		void collect()
		{
			if (collected)
			{
				return;
			}
			collected = true;
			GetComponent<Screen>().Close(() =>
			{
				if (onCollect != null)
				{
					onCollect();
				}
			});
		}
	}
}
