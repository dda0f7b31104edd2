using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// On-reels wilds: with the chance ON_REELS_WILD_CHANCE a spin drops one to MAX_WILDS wilds on
	/// random cells of the reels before the win is calculated; the reels show them as the result's
	/// symbols. The cells (x the reel, y the row) ride on the result data.
	/// </summary>
	public class OnReelsWildSideExperience : SideExperienceHooks
	{
		/// <summary>The cells the wilds dropped on.</summary>
		public class OnReelsWildSideExperienceResultData : ISideExperienceResultData
		{
			public List<Vector2> wildCells = new List<Vector2>();

			public SideExperienceDataType type
			{
				get { return SideExperienceDataType.ON_REELS_WILD; }
			}
		}

		public const float ON_REELS_WILD_CHANCE = 0.1f;
		public const int MAX_WILDS = 3;

		private MachineSettings m_MachineSettings;

		public OnReelsWildSideExperience(SpinResultsCalcualtor calculator, MachineSettings machineSettings)
		{
			m_MachineSettings = machineSettings;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			if (UnityEngine.Random.value >= ON_REELS_WILD_CHANCE)
			{
				return;
			}
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int columns = m_MachineSettings.GetMachineTableDimensions().numOfColumns;
			var resultData = new OnReelsWildSideExperienceResultData();
			int wilds = UnityEngine.Random.Range(1, MAX_WILDS + 1);
			for (int i = 0; i < wilds; i++)
			{
				int column = UnityEngine.Random.Range(0, columns);
				int row = UnityEngine.Random.Range(0, symbols[column].Length);
				var cell = new Vector2(column, row);
				if (!resultData.wildCells.Contains(cell))
				{
					symbols[column][row].setSymbolDimensions(m_MachineSettings.HEIGHT_CONFIGURATION.wildDimensions);
					resultData.wildCells.Add(cell);
				}
			}
			resultSet.AddSideExperienceResultData(resultData);
		}
	}
}
