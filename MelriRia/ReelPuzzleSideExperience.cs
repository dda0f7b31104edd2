namespace MelriRia
{
	/// <summary>
	/// Links each shown reel symbol that carries a puzzle piece to the piece's data.
	/// </summary>
	public class ReelPuzzleSideExperience : SideExperienceOnReelHooks
	{
		private string m_ResourceRequestTag;

		public ReelPuzzleSideExperience(string resourceRequestTag)
		{
			m_ResourceRequestTag = resourceRequestTag;
		}

		public override void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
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
	}
}
