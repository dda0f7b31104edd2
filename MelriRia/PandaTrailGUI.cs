using System;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The trail map's lobby GUI: the Panda lobby's bars, plus a home button that leads back to the
	/// main lobby.
	/// </summary>
	public class PandaTrailGUI : PandaSlotsLobbyGUI
	{
		public tk2dUIItem homeButton;

		public Action OnHomeButtonPressed;

		private void OnEnable()
		{
			if (homeButton != null)
			{
				homeButton.OnClick += onHomeButtonClick;
			}
		}

		private void OnDisable()
		{
			if (homeButton != null)
			{
				homeButton.OnClick -= onHomeButtonClick;
			}
		}

		private void onHomeButtonClick()
		{
			if (OnHomeButtonPressed != null)
			{
				OnHomeButtonPressed();
			}
		}

		/// <summary>
		/// The accumulated premium currency is kept with fractions; the bar shows whole gems.
		/// </summary>
		public void setTierSystemCollectedPremiumAmount(float amount)
		{
			setTierSystemCollectedPremiumAmount((long)amount);
		}
	}
}
