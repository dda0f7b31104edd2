namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the cluedo data of its result symbol.
	/// </summary>
	public class ReelCluedoSideExperience : SideExperienceOnReelHooks
	{
		private Reel m_Reel;

		public ReelCluedoSideExperience(Reel reel)
		{
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.CLUEDO)
				{
					CluedoSideExperienceSymbolData typedData = data as CluedoSideExperienceSymbolData;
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
