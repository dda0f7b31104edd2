namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the tall symbol lock data of its result symbol.
	/// </summary>
	public class ReelTallSymbolLockSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelTallSymbolLockSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			LinkSymbolData<TallSymbolLockSideExperienceSymbolData>(symbolData, SideExperienceDataType.TALL_SYMBOL_LOCK, typedData =>
			{
				typedData.symbol = symbol;
				typedData.reel = m_Reel;
			});
		}
	}
}
