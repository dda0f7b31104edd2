using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Sums up the free spins: how many were played and what they won. The close button ends it;
	/// during autospin it closes itself after autoCloseDelay seconds. onClose runs once it closed.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FreeSpinsSummaryScreen : MonoBehaviour, IFreeSpinsSummaryScreen
	{
		public GameObject closeButtonObject;
		public TMPro.TextMeshPro winAmountText;
		public TMPro.TextMeshPro freeSpinsText;
		public float autoCloseDelay = 3f;

		private Action onClose;
		private bool isClosing;

		public void Construct(FreeSpinsSummaryWin win, Action onClose, bool isAutoSpin)
		{
			this.onClose = onClose;
			if (winAmountText != null)
			{
				winAmountText.text = Tools.getNumericFormatString(win.getWinAmount());
			}
			if (freeSpinsText != null)
			{
				freeSpinsText.text = win.getFreeSpinsSum().ToString();
			}
			closeButtonObject.GetComponent<tk2dUIItem>().OnClick += Close;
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
