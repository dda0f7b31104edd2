namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol and its reel to the sticky symbols data of its result symbol, and
	/// shows the sticky sprite for symbols whose data asks for a swap.
	/// </summary>
	public class ReelStickySymbolsSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;

		public ReelStickySymbolsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			m_ResourceRequestTag = resourceRequestTag;
			m_MachineSettings = machineSettings;
			m_Reel = reel;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				StickySymbolsSideExperienceSymbolData stickyData = data as StickySymbolsSideExperienceSymbolData;
				if (data.type != SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE || stickyData == null)
				{
					continue;
				}
				stickyData.symbol = symbol;
				stickyData.reelObject = m_Reel;
				// A sticky symbol that keeps another look shows the sprite named in its data, when the
				// collection has it.
				if (stickyData.shouldSwapSprite && !string.IsNullOrEmpty(stickyData.symbolName) && symbol.graphicsNode != null
					&& symbol.graphicsNode.Collection.spriteExists(stickyData.symbolName))
				{
					symbol.graphicsNode.SetSprite(stickyData.symbolName);
				}
			}
		}
	}
}
