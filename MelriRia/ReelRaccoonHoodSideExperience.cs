namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the raccoon hood data of its result symbol.
	/// </summary>
	public class ReelRaccoonHoodSideExperience : SideExperienceOnReelHooks
	{
		private Reel m_Reel;

		public ReelRaccoonHoodSideExperience(Reel reel)
		{
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.RACCOONHOOD_DATA)
				{
					RaccoonHoodSideExperienceSymbolData typedData = data as RaccoonHoodSideExperienceSymbolData;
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
