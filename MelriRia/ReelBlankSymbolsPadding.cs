using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The blank padding on a reel: the symbols that scroll by while the reel spins alternate with
	/// the blank symbol, like the padded result grid (BlankSymbolsPadding).
	/// </summary>
	public class ReelBlankSymbolsPadding : SideExperienceOnReelHooks
	{
		private MachineSettings m_MachineSettings;
		private Reel m_Reel;
		private string m_BlankItemIdentifier;

		public ReelBlankSymbolsPadding(MachineSettings machineSettings, Reel reel)
		{
			m_MachineSettings = machineSettings;
			m_Reel = reel;
			m_BlankItemIdentifier = machineSettings.data.sideExperiencesConfiguration.blankSymbolPaddingConfiguration.symbolIdentifier;
		}

		public override void HandleStripList(List<Symbol> stripList)
		{
			SymbolDimensions blankDimensions = m_MachineSettings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(m_BlankItemIdentifier);
			if (blankDimensions == null)
			{
				return;
			}
			List<string> spriteNames = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(blankDimensions.symbolIdentifier, blankDimensions.itemIdentifier);
			// Every other strip symbol becomes a blank.
			for (int i = 1; i < stripList.Count; i += 2)
			{
				stripList[i].setSymbol((int)blankDimensions.symbolIdentifier, spriteNames, m_MachineSettings.HEIGHT_CONFIGURATION);
				stripList[i].setSymbol(blankDimensions);
			}
		}
	}
}
