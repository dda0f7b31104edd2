/*
 * Marks one result symbol as holding a puzzle piece. It stores the piece name and the atlas it
 * comes from, and has a field for a GameObject.
 */
using UnityEngine;

namespace MelriRia
{
	public class PuzzleSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string puzzlePiece = string.Empty; 
		public string puzzlePieceAtlas = string.Empty;
		public GameObject puzzlePieceObject;

		public PuzzleSideExperienceSymbolData(string puzzlePiece, string puzzlePieceAtlas)
		{
			this.puzzlePiece = puzzlePiece;
			this.puzzlePieceAtlas = puzzlePieceAtlas;
		}

	    #region implemented abstract members of ISideExperienceSymbolData

	    /// <summary>
	    /// Reports the same type as the puzzle result data, so both are identified as puzzle data.
	    /// </summary>
	    public SideExperienceDataType type {
	        get {
	            return SideExperienceDataType.PUZZLE_EXPERIENCE;
	        }
	    }

	    #endregion
	}
}
