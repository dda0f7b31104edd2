using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The machine's progressive jackpots preview: one button per tier (bronze, silver, gold)
	/// with the tier's minimum bet. Pressing a tier hands its minimum bet to the machine (which
	/// raises the bet if the player's level allows it) and closes the screen; close keeps the bet.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class ProgressiveJackpotScreen : MonoBehaviour
	{
		public tk2dUIItem m_BronzeButton;
		public tk2dUIItem m_SilverButton;
		public tk2dUIItem m_GoldButton;
		public tk2dUIItem m_CloseButton;
		public TMPro.TextMeshPro m_BronzeBetText;
		public TMPro.TextMeshPro m_SilverBetText;
		public TMPro.TextMeshPro m_GoldBetText;

		/// <summary>
		/// Where the jackpot symbol is shown.
		/// </summary>
		public Transform m_SymbolHolder;

		private Action<int> onBetSelected;
		private bool isClosing;

		public void init(MachineSettings machineSettings, ProgressiveJackpotParams[] progressiveJackpots, Player player, Symbol jackpotSymbol, Action<int> onBetSelected)
		{
			this.onBetSelected = onBetSelected;

			if (jackpotSymbol != null && m_SymbolHolder != null)
			{
				jackpotSymbol.transform.parent = m_SymbolHolder;
				jackpotSymbol.transform.localPosition = Vector3.zero;
			}

			foreach (ProgressiveJackpotParams param in progressiveJackpots)
			{
				switch (param.jackpotType)
				{
					case eJackpotType.BRONZE:
						setupTier(m_BronzeButton, m_BronzeBetText, param.minimumBet);
						break;
					case eJackpotType.SILVER:
						setupTier(m_SilverButton, m_SilverBetText, param.minimumBet);
						break;
					case eJackpotType.GOLD:
						setupTier(m_GoldButton, m_GoldBetText, param.minimumBet);
						break;
				}
			}

			if (m_CloseButton != null)
			{
				m_CloseButton.OnClick += () => close(null);
			}
		}

		void setupTier(tk2dUIItem button, TMPro.TextMeshPro betText, int minimumBet)
		{
			if (betText != null)
			{
				betText.text = Tools.getNumericFormatString(minimumBet);
			}
			if (button != null)
			{
				button.OnClick += () => close(minimumBet);
			}
		}

		void close(int? selectedBet)
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			if (selectedBet.HasValue && onBetSelected != null)
			{
				onBetSelected(selectedBet.Value);
			}
			GetComponent<Screen>().Close();
		}
	}
}
