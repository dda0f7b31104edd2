using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen shown for a scatter win (the free spins it starts): it shows the win's amount,
	/// the close button ends it, and while the machine spins automatically it closes itself after
	/// autoCloseDelay seconds. onComplete runs once it closed.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class WinScatterScreen : MonoBehaviour, IScatterWinScreen
	{
		public tk2dUIItem m_CloseButton;
		public TMPro.TextMeshPro m_WinAmountText;
		public float autoCloseDelay = 3f;

		private Action onComplete;
		private bool isClosing;

		public bool IsAutoSpin { get; set; }

		public void Construct(MachineSettings machineSettings, IWin win, Action onComplete)
		{
			this.onComplete = onComplete;
			if (m_WinAmountText != null && win != null)
			{
				m_WinAmountText.text = Tools.getNumericFormatString(win.getWinAmount());
			}
		}

		void Start()
		{
			m_CloseButton.OnClick += Close;
			if (IsAutoSpin)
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
			GetComponent<Screen>().Close(() =>
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}
	}
}
