using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Reel hook of the node (graph) side experience: links each shown reel symbol to its node data,
	/// and tells the display graph when a reel stops.
	/// </summary>
	public class ReelNodeSideExperience : ISideExperienceOnReel
	{
		private SideExperienceDisplayGraph m_Graph;

		public ReelNodeSideExperience(SideExperienceDisplayGraph graph)
		{
			m_Graph = graph;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				NodeSideExperienceSymbolData nodeData = data as NodeSideExperienceSymbolData;
				if (data.type == SideExperienceDataType.NODE_DATA && nodeData != null)
				{
					nodeData.symbol = symbol;
				}
			}
		}

		public void setCascadeSymbol(Symbol animationSymbol, ResultSymbolData resultSymbolData, List<string> symbolSpriteNames, MachineSettings machineSettings)
		{
		}

		public void Reset()
		{
		}

		public void OnReelMovementStop(int reelIndex)
		{
			if (m_Graph != null)
			{
				m_Graph.OnReelMovementStop(reelIndex);
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
		{
		}

		public void HandleStripList(List<Symbol> stripList)
		{
		}

		public bool shouldRecalculateReelDefinitions(int reelIndex)
		{
			return false;
		}
	}
}
