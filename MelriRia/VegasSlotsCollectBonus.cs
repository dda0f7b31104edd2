using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The bonus screen of a completed progressive collect: it shows the coins just collected (the
	/// collect already credited them) and the player's level; collect closes it and raises
	/// onScreenClose, where the lobby counts its balance up.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class VegasSlotsCollectBonus : MonoBehaviour
	{
		public tk2dUIItem collectButton;
		public TMPro.TextMeshPro amountText;
		public TMPro.TextMeshPro levelText;

		public event Action onScreenClose;

		private bool isClosing;

		public void runCollectBonusScreen(int collectAmount, int level)
		{
			if (amountText != null)
			{
				amountText.text = Tools.getNumericFormatString(collectAmount);
			}
			if (levelText != null)
			{
				levelText.text = level.ToString();
			}
			collectButton.OnClick += onCollect;
		}

		void onCollect()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			GetComponent<Screen>().Close(() =>
			{
				if (onScreenClose != null)
				{
					onScreenClose();
				}
			});
		}
	}
}
