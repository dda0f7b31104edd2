namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol to the tornado data of its result symbol (the tornado symbols and
	/// the sticky transition symbols), so the displayer can animate them on the reels.
	/// </summary>
	public class ReelTornadoSlotsSideExperience : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelTornadoSlotsSideExperience(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				if (data.type == SideExperienceDataType.TORNADO_EXPERIENCE_DATA && data is TornadoSlotsSymbolData)
				{
					((TornadoSlotsSymbolData)data).symbol = symbol;
				}
				else if (data.type == SideExperienceDataType.TORNADO_STICKY_DATA && data is TornadoSlotsStickyTransitionSymbolData)
				{
					((TornadoSlotsStickyTransitionSymbolData)data).symbol = symbol;
				}
			}
		}
	}
}
