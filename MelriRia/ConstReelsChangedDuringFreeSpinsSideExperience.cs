namespace MelriRia
{
	/// <summary>
	/// Const reels changed during free spins: the free spins play on the machine's free-spin reel
	/// strips (the symbols generator switches to them). When a paid spin wins free spins, one of the
	/// feature reel sets is drawn and adds its free spins to the round. On the free spins, the wilds
	/// the changed reels bring carry ConstReelsChangedDuringFreeSpinsSymbolData, so the animation
	/// controller can play them.
	/// </summary>
	public class ConstReelsChangedDuringFreeSpinsSideExperience : SideExperienceHooks
	{
		private SideExperiencesConfiguration.FeatureReel[] m_FeatureReels;
		private bool m_IsFreeSpin;
		private int m_AdditionalFreeSpins;

		public ConstReelsChangedDuringFreeSpinsSideExperience(ISymbolsGenerator symbolsGenerator, SideExperiencesConfiguration.FeatureReel[] featureReels)
		{
			m_FeatureReels = featureReels;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			m_IsFreeSpin = isFreeSpin;
			if (!isFreeSpin)
			{
				return;
			}
			foreach (ResultSymbolData symbol in resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions())
			{
				if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD)
				{
					symbol.AddSideExperienceData(new ConstReelsChangedDuringFreeSpinsSymbolData());
				}
			}
		}

		public override void ModifyResultSetAfterCalculation(ResultSet resultSet, long reportBet, bool stickyWilds, long winAmount, long betForBalanceChange, long totalBet)
		{
			if (!m_IsFreeSpin && resultSet.hasScatter && m_FeatureReels != null && m_FeatureReels.Length > 0)
			{
				m_AdditionalFreeSpins = m_FeatureReels[UnityEngine.Random.Range(0, m_FeatureReels.Length)].freeSpins;
			}
		}

		public override bool canCompleteExperience()
		{
			return m_AdditionalFreeSpins > 0;
		}

		public override int GetAdditionalFreeSpins()
		{
			return m_AdditionalFreeSpins;
		}

		public override void Reset()
		{
			m_AdditionalFreeSpins = 0;
		}
	}
}
