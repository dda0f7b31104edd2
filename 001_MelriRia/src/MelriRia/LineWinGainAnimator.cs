using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the line win amount of a spin: the machine's "LineWinAmountText" prefab pops up above
	/// the win text with the amount, plays the line win sound, and flies into the win text; when it
	/// lands the amount is handed to the machine. Reset removes a gain still on its way (a new spin
	/// started) without handing its amount over.
	/// </summary>
	public class LineWinGainAnimator : ILineWinGainAnimation
	{
		public const string PREFAB_NAME = "LineWinAmountText";
		private const float POP_DURATION = 0.3f;
		private const float STAY_DURATION = 0.5f;
		private const float FLY_DURATION = 0.4f;
		private static readonly Vector3 START_OFFSET = new Vector3(0f, 1.5f, 0f);

		public Action OnPlayLineWinSound { get; set; }

		private Vector3 m_WinTextPosition;
		private string m_ResourceRequestTag;
		private GameObject m_GainObject;
		private GoTweenChain m_Chain;

		public LineWinGainAnimator(Vector3 winTextPosition, string resourceRequestTag)
		{
			m_WinTextPosition = winTextPosition;
			m_ResourceRequestTag = resourceRequestTag;
		}

		public void ShowLineWinGain(long win, Action<long> onWinGainEnd)
		{
			Reset();

			if (OnPlayLineWinSound != null)
			{
				OnPlayLineWinSound();
			}

			GameObject prefab = ResourceManager.sharedManager.LoadPrefab(PREFAB_NAME, m_ResourceRequestTag);
			if (prefab == null)
			{
				// Without the prefab the amount is handed over at once.
				if (onWinGainEnd != null)
				{
					onWinGainEnd(win);
				}
				return;
			}

			GameObject gainObject = GameObject.Instantiate(prefab);
			m_GainObject = gainObject;
			gainObject.transform.position = m_WinTextPosition + START_OFFSET;
			gainObject.transform.localScale = Vector3.zero;
			ITextComponent text = (ITextComponent)gainObject.GetComponent(typeof(ITextComponent));
			if (text != null)
			{
				text.text = win.getNumericFormatString();
			}

			m_Chain = new GoTweenChain();
			m_Chain.append(gainObject.transform.scaleTo(POP_DURATION, Vector3.one));
			m_Chain.appendDelay(STAY_DURATION);
			m_Chain.append(gainObject.transform.positionTo(FLY_DURATION, m_WinTextPosition));
			m_Chain.setOnCompleteHandler(tween =>
			{
				GameObject.Destroy(gainObject);
				if (m_GainObject == gainObject)
				{
					m_GainObject = null;
					m_Chain = null;
				}
				if (onWinGainEnd != null)
				{
					onWinGainEnd(win);
				}
			});
			m_Chain.play();
		}

		public void Reset()
		{
			if (m_Chain != null)
			{
				m_Chain.destroy();
				m_Chain = null;
			}
			if (m_GainObject != null)
			{
				GameObject.Destroy(m_GainObject);
				m_GainObject = null;
			}
		}
	}
}
