using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Jumping wilds: a wild that lands stays on the reels and, at the start of every next spin,
	/// jumps one reel to the left onto a random row; a wild that jumps off the first reel is gone.
	/// Every wild of the spin carries JumpingWildsSideExperienceSymbolData: the cell it jumped from
	/// (-1 when it just landed) and the cell it is on.
	/// </summary>
	public class JumpingWildsSideExperience : SideExperienceHooks
	{
		private MachineSettings m_MachineSettings;
		private List<int[]> m_Wilds = new List<int[]>();

		public JumpingWildsSideExperience(MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			List<int[]> wilds = new List<int[]>();
			foreach (int[] wild in m_Wilds)
			{
				int column = wild[0] - 1;
				if (column < 0 || symbols[column] == null || symbols[column].Length == 0)
				{
					continue;
				}
				int row = UnityEngine.Random.Range(0, symbols[column].Length);
				if (wilds.Exists(w => w[0] == column && w[1] == row))
				{
					continue;
				}
				ResultSymbolData symbol = symbols[column][row];
				symbol.AddSideExperienceData(new JumpingWildsSideExperienceSymbolData(wild[0], wild[1], column, row, symbol.itemIdentifier, symbol.symbolIdentifier));
				symbol.setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
				wilds.Add(new int[] { column, row });
			}
			for (int column = 0; column < symbols.Length; column++)
			{
				for (int row = 0; symbols[column] != null && row < symbols[column].Length; row++)
				{
					ResultSymbolData symbol = symbols[column][row];
					if (symbol.symbolIdentifier == (int)OddsData.SYMBOLS.WILD && !wilds.Exists(w => w[0] == column && w[1] == row))
					{
						symbol.AddSideExperienceData(new JumpingWildsSideExperienceSymbolData(-1, -1, column, row, symbol.itemIdentifier, symbol.symbolIdentifier));
						wilds.Add(new int[] { column, row });
					}
				}
			}
			m_Wilds = wilds;
		}

		public override void onMachineExit()
		{
			m_Wilds.Clear();
		}
	}
}
