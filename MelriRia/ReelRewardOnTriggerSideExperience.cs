namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the reward-on-trigger data of its result symbol.
	/// </summary>
	public class ReelRewardOnTriggerSideExperience : SideExperienceOnReelHooks
	{
		private Reel m_Reel;

		public ReelRewardOnTriggerSideExperience(Reel reel)
		{
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.REWARD_ON_TRIGGER)
				{
					RewardOnTriggerSideExperienceSymbolData typedData = data as RewardOnTriggerSideExperienceSymbolData;
					if (typedData == null)
					{
						continue;
					}
					typedData.Symbol = symbol;
					typedData.Reel = m_Reel;
				}
			}
		}
	}
}
