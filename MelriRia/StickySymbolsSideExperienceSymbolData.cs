/*
 * Per-symbol record of the sticky-symbols experience, picked out by the director through its type
 * and passed on through the win to the animator.
 */
using UnityEngine;

namespace MelriRia{
	public class StickySymbolsSideExperienceSymbolData : ISideExperienceSymbolData{

		public bool shouldBecomeSticky;
		public Symbol symbol;
		public string symbolName;
		public int originalSymbolId;
		public bool shouldSwapSprite;
		public bool shouldChangeSymbolForAnimation;
		public int row;
		public int column;
		public bool shouldEndExperience;
		public Reel reelObject;
		/// <summary>
		/// Read by the director, where a positive value clears the spin's big-win type if that
		/// option is on. The constructor leaves this field, accumulatedExperienceWin, symbol and
		/// reelObject at their defaults.
		/// </summary>
		public long winAmount;
		public long accumulatedExperienceWin;
		public StickySymbolsSideExperienceSymbolData(bool shouldBecomeSticky, string symbolName, int originalId, bool shouldSwapSprite, bool shouldChangeSymbolForAnimation, int row, int column, bool shouldEndExperience){
			this.shouldBecomeSticky = shouldBecomeSticky;	
			this.symbolName = symbolName;
			originalSymbolId = originalId;
			this.shouldSwapSprite = shouldSwapSprite;
			this.shouldChangeSymbolForAnimation = shouldChangeSymbolForAnimation;
			this.row = row;
			this.column = column;
			this.shouldEndExperience = shouldEndExperience;
		}
		public SideExperienceDataType type
		{
			get
			{
				return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
			}
		}
	}
}
