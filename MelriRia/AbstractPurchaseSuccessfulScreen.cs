using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The screen that confirms a coin purchase: it shows the coins bought and, once the player
	/// closes it, runs the callback given to InitScreen (which credits the coins on screen).
	/// Each store skin derives its own look from this.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public abstract class AbstractPurchaseSuccessfulScreen : MonoBehaviour
	{
		public tk2dUIItem closeButton;
		public TMPro.TextMeshPro amountText;

		protected long amount;
		private Action onClose;

		public virtual void InitScreen(long amount, Action onClose)
		{
			this.amount = amount;
			this.onClose = onClose;
			if (amountText != null)
			{
				amountText.text = Tools.getNumericFormatString(amount);
			}
			closeButton.OnClick += Close;
		}

		/// <summary>
		/// The callback runs once the screen closed.
		/// </summary>
		public void Close()
		{
			closeButton.OnClick -= Close;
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
