namespace MelriRia
{
	/// <summary>
	/// Lucky call: a paid spin may be answered by a prize call (LuckyCallScreen shows it) that pays a
	/// number of total bets.
	/// </summary>
	public class LuckyCallExperience : TotalBetRewardSideExperience
	{
		/// <summary>The spin service passes its player, which is still unset while the service is built; the prize is paid through the spin's win.</summary>
		public LuckyCallExperience(IPlayer player) : base(SideExperienceDataType.LUCKY_CALL, 0.01f, 10f)
		{
		}
	}
}
