namespace MelriRia
{
	/// <summary>
	/// Coin rain: now and then a paid spin ends in a rain of coins worth a number of total bets.
	/// </summary>
	public class CoinRainSideExperience : TotalBetRewardSideExperience
	{
		public CoinRainSideExperience() : base(SideExperienceDataType.COIN_RAIN, 0.02f, 5f)
		{
		}
	}
}
