using System;

namespace MelriRia
{
	/// <summary>
	/// What one premium coin is worth in regular coins on a machine played with premium coins.
	/// </summary>
	[Serializable]
	public class PremiumCoinConfigurations
	{
		public int PremiumCoinValueInCoins = 100;

		/// <summary>The regular coins a premium amount is worth, e.g. 3 premium coins at 100 give 300.</summary>
		public long ConvertPremiumCoinsToRegularCoins(long premiumCoins)
		{
			return premiumCoins * PremiumCoinValueInCoins;
		}
	}
}
