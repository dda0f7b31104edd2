using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The big, mega or ultra win screen: shows the win and how many times the bet it is; the
	/// close button ends it, and while the machine spins automatically it closes itself after
	/// autoCloseDelay seconds.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class WinBigScreen : MonoBehaviour, IBigWinScreen
	{
		public tk2dUIItem m_CloseButton;
		public TMPro.TextMeshPro m_WinAmountText;
		public TMPro.TextMeshPro m_BetMultiplierText;
		public float autoCloseDelay = 4f;

		protected BIG_WIN_TYPE bigWinType;
		protected float winAmount;
		protected string resourceRequestTag;
		protected long totalBet;
		protected bool isAutoSpin;

		private Action onClose;
		private bool isClosing;

		protected virtual tk2dUIItem closeItem
		{
			get { return m_CloseButton; }
		}

		public void Construct(BIG_WIN_TYPE bigWinType, float winAmount, string resourceRequestTag, long totalBet, bool isAutoSpin = false)
		{
			this.bigWinType = bigWinType;
			this.winAmount = winAmount;
			this.resourceRequestTag = resourceRequestTag;
			this.totalBet = totalBet;
			this.isAutoSpin = isAutoSpin;
			if (m_WinAmountText != null)
			{
				m_WinAmountText.text = Tools.getNumericFormatString((long)winAmount);
			}
			if (m_BetMultiplierText != null && totalBet > 0)
			{
				m_BetMultiplierText.text = "x" + Mathf.FloorToInt(winAmount / totalBet);
			}
		}

		/// <summary>
		/// onClose runs once the screen closed.
		/// </summary>
		public void Show(Action onClose)
		{
			this.onClose = onClose;
			closeItem.OnClick += Close;
			if (isAutoSpin)
			{
				StartCoroutine(autoCloseRoutine());
			}
		}

		IEnumerator autoCloseRoutine()
		{
			yield return new WaitForSeconds(autoCloseDelay);
			Close();
		}

		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			closeItem.OnClick -= Close;
			GetComponent<Screen>().Close(() =>
			{
				if (onClose != null)
				{
					onClose();
				}
			});
		}
	}
}
