using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the line win amount of a spin: a copy of the machine's "LineWinAmountText" prefab runs
	/// its ILineWinScale animation (LineWinScaleUp or LineWinScaleDown) into the win text, which
	/// plays the line win sound and hands the amount to the machine when it lands. Reset (a new
	/// spin started) keeps a gain still on its way from handing its amount over.
	/// </summary>
	public class LineWinGainAnimator : ILineWinGainAnimation
	{
		public const string PREFAB_NAME = "LineWinAmountText";
		private const float DELAY_BEFORE_DISPLAYING_LINE_WIN = 0f;

		public Action OnPlayLineWinSound { get; set; }

		private Vector3 m_WinTextPosition;
		private string m_ResourceRequestTag;
		/// <summary>The amounts of the gains on their way, first in first out; each scale takes its own.</summary>
		private List<long> m_WinAmountTweens = new List<long>();
		private int m_ResetCount;

		public LineWinGainAnimator(Vector3 winTextPosition, string resourceRequestTag)
		{
			m_WinTextPosition = winTextPosition;
			m_ResourceRequestTag = resourceRequestTag;
		}

		public void ShowLineWinGain(long win, Action<long> onWinGainEnd)
		{
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, m_ResourceRequestTag);
			ILineWinScale scale = null;
			if (prefab != null)
			{
				GameObject gainObject = GameObject.Instantiate(prefab);
				scale = (ILineWinScale)gainObject.GetComponent(typeof(ILineWinScale));
				if (scale == null)
				{
					GameObject.Destroy(gainObject);
				}
			}
			if (scale == null)
			{
				// Without the prefab's animation the sound plays and the amount is handed over at once.
				if (OnPlayLineWinSound != null)
				{
					OnPlayLineWinSound();
				}
				if (onWinGainEnd != null)
				{
					onWinGainEnd(win);
				}
				return;
			}

			int resetCount = m_ResetCount;
			m_WinAmountTweens.Add(win);
			scale.StartAnimation(DELAY_BEFORE_DISPLAYING_LINE_WIN, win, OnPlayLineWinSound, m_WinTextPosition, m_WinAmountTweens, amount =>
			{
				if (resetCount == m_ResetCount && onWinGainEnd != null)
				{
					onWinGainEnd(amount);
				}
			});
		}

		public void Reset()
		{
			m_ResetCount++;
		}
	}
}
