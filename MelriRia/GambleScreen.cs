using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The gamble screen: the player stakes the whole win on one of the choices, each with its
	/// chance of winning (odds); the machine plays it through onGamble(odds, amount). A win shows
	/// the new amount, to gamble again or collect; a loss shows nothing left and closes the screen
	/// after resultDisplayTime. Closing hands the last result to onScreenClose (a bet of 0 when the
	/// player collected without gambling).
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class GambleScreen : MonoBehaviour, IGambleScreen
	{
		[Serializable]
		public class Choice
		{
			public tk2dUIItem button;
			[Tooltip("the chance of winning, e.g. 0.5 for a colour, 0.25 for a suit")]
			public float odds = 0.5f;
			[Tooltip("shows what a win on this choice pays")]
			public TMPro.TextMeshPro payoutText;
		}

		public Choice[] choices = new Choice[0];
		public tk2dUIItem collectButton;
		public TMPro.TextMeshPro winAmountText;
		public float resultDisplayTime = 1.5f;

		public Func<float, long, IGambleResult> onGamble { get; set; }
		public Action<IGambleResult> onScreenClose { get; set; }

		private long amount;
		private float constantPayout;
		private IGambleResult lastResult = new GambleResult();
		private bool isClosing;

		public void Show(long currentWinAmount, float constantGamblePayout)
		{
			amount = currentWinAmount;
			constantPayout = constantGamblePayout;
			foreach (Choice choice in choices)
			{
				Choice chosen = choice;
				choice.button.OnClick += () => gamble(chosen);
			}
			collectButton.OnClick += Close;
			showAmount();
		}

		private void gamble(Choice choice)
		{
			lastResult = onGamble(choice.odds, amount);
			amount = lastResult.winAmount;
			showAmount();
			if (amount == 0)
			{
				setButtonsEnabled(false);
				StartCoroutine(closeAfterResult());
			}
		}

		private void showAmount()
		{
			if (winAmountText != null)
			{
				winAmountText.text = Tools.getNumericFormatString(amount);
			}
			foreach (Choice choice in choices)
			{
				if (choice.payoutText != null)
				{
					choice.payoutText.text = Tools.getNumericFormatString((long)(constantPayout / choice.odds * amount));
				}
			}
		}

		private void setButtonsEnabled(bool isEnabled)
		{
			foreach (Choice choice in choices)
			{
				choice.button.enabled = isEnabled;
			}
			collectButton.enabled = isEnabled;
		}

		IEnumerator closeAfterResult()
		{
			yield return new WaitForSeconds(resultDisplayTime);
			Close();
		}

		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			if (onScreenClose != null)
			{
				onScreenClose(lastResult);
			}
			GetComponent<Screen>().Close(() => { });
		}
	}
}
