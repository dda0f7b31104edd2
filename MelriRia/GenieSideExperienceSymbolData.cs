/*
 * Per-cell record for the genie event. It holds the symbol's identifiers from before it became a
 * wild, whether it was changed, and the reel Symbol used for animation. The result modifier
 * attaches a blank record to every cell and calls initSymbolData on the cells it converts; the
 * director and displayer then read the flag and the Symbol.
 */
using UnityEngine;

namespace MelriRia
{
	public class GenieSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public string m_origItemIdentifier;

		public int m_origSymbolIdentifier;

		/// <summary>
		/// Set through Symbol by ReelGenieSideExperience when the reel shows the symbol; the displayer reads it to animate the symbol.
		/// </summary>
		public Symbol m_symbol;

		/// <summary>
		/// False for cells left untouched; initSymbolData sets it to true.
		/// </summary>
		private bool m_isNeedsToBeChanged;

		public GenieSideExperienceSymbolData()
		{
		}

		public bool IsNeedsToBeChanged
		{
			get{ return m_isNeedsToBeChanged; }
			set{ m_isNeedsToBeChanged = value; }
		}

		public int OrigSymbolIdentifier
		{
			get{ return m_origSymbolIdentifier; }
			set{ m_origSymbolIdentifier = value; }
		}

		public string OrigItemIdentifier
		{
			get{ return m_origItemIdentifier; }
			set{ m_origItemIdentifier = value; }
		}

		public Symbol Symbol
		{
			get{ return m_symbol; }
			set{ m_symbol = value; }
		}

		/// <summary>
		/// Called after the cell has been rewritten to WILD, with the values the cell had before.
		/// </summary>
		public void initSymbolData(string origItemIdentifier, int origSymbolIdentifier)
		{
			m_origItemIdentifier = origItemIdentifier;
			m_origSymbolIdentifier = origSymbolIdentifier;
			m_isNeedsToBeChanged = true;
		}

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.GENIE_SIDE_EXPERIENCE; }
		}
	}
}
