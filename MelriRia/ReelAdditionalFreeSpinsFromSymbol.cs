namespace MelriRia
{
	/// <summary>
	/// The additional-free-spins-from-symbol experience on a reel: each shown symbol that gives
	/// extra free spins learns its symbol and reel, so the animation can put the sign on it.
	/// </summary>
	public class ReelAdditionalFreeSpinsFromSymbol : SideExperienceOnReelHooks
	{
		private Reel m_Reel;

		public ReelAdditionalFreeSpinsFromSymbol(Reel reel)
		{
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				AdditionalFreeSpinsSymbolDataSideExperience typedData = data as AdditionalFreeSpinsSymbolDataSideExperience;
				if (typedData != null)
				{
					typedData.Symbol = symbol;
					typedData.ReelObject = m_Reel;
				}
			}
		}
	}
}
