using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Hands the node (graph) side experience's spin to the machine's display graph: a win before the
	/// lines and one after them, each with the node data of the spin's symbols. The display graph shows
	/// the one it has an entry node (DisplayBeforeLine / DisplayAfterLine) for. A spin without node
	/// result data has nothing to show.
	/// </summary>
	public class NodeSideExperienceDirector : ISideExperienceDirector
	{
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return getWin(spinResult, SideExperienceWinPosition.BEFORE_LINE_DISPLAY);
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult)
		{
			return getWin(spinResult, SideExperienceWinPosition.AFTER_LINE_DISPLAY);
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult, SideExperienceWinPosition winPosition)
		{
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win)
		{
		}

		public bool disableSpinEndLines(ISpinResult spinResult)
		{
			return false;
		}

		/// <summary>The win carries what the spin's side experiences paid; the graph's return node says what it adds.</summary>
		private static IWin getWin(ISpinResult spinResult, SideExperienceWinPosition position)
		{
			if (spinResult.resultSet == null || spinResult.resultSet.getData<NodeSideExperienceResultData>() == null)
			{
				return null;
			}
			List<NodeSideExperienceSymbolData> symbolData = new List<NodeSideExperienceSymbolData>();
			foreach (ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList())
			{
				foreach (ISideExperienceSymbolData data in symbol.sideExperiences)
				{
					NodeSideExperienceSymbolData nodeData = data as NodeSideExperienceSymbolData;
					if (nodeData != null)
					{
						symbolData.Add(nodeData);
					}
				}
			}
			return new NodeSideExperienceWin(position, spinResult.sideExperincesWins, symbolData);
		}
	}
}
