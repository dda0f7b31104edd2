using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol that carries a puzzle piece to the piece's data.
	/// </summary>
	public class ReelPuzzleSideExperience : ISideExperienceOnReel
	{
		private string m_ResourceRequestTag;

		public ReelPuzzleSideExperience(string resourceRequestTag)
		{
			m_ResourceRequestTag = resourceRequestTag;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData data in symbolData.sideExperiences)
			{
				PuzzleSideExperienceSymbolData puzzleData = data as PuzzleSideExperienceSymbolData;
				if (data.type == SideExperienceDataType.PUZZLE_EXPERIENCE && puzzleData != null)
				{
					// The reel object that carries the piece, so the piece can be shown from there.
					puzzleData.puzzlePieceObject = symbol.gameObject;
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
