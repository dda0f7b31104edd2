/*
 * Holds a Tornado win amount plus three lists of per-cell side data, tagged as a side-experience
 * Tornado win. The list getters return new lists over the same items. Callers can add or remove
 * entries without touching the stored lists, but changes to the items themselves are shared. The
 * parameterless constructor only sets isAfterLinesWin, leaving the amount at 0 and the lists null.
 * After that constructor the getters throw, because a List cannot be built from null.
 */
using System.Collections.Generic;

namespace MelriRia {
	public class TornadoSlotsSideExperienceWin : IWin, ISideExperienceWin {
		private long winAmount;
		private List<TornadoSlotsSymbolData> symbolsSideExperienceData;
		private List<TornadoSlotsMiddleSymbolData> tornadoMiddleSymbolData;
		private List<TornadoSlotsStickyTransitionSymbolData> tornadoStickySymbolData;
		private bool isAfterLinesWereShown;
		private List<ISideExperienceResultData> _sideExperienceResultData;
		public bool isAfterLinesWin;
		
		public TornadoSlotsSideExperienceWin (long winAmount, List<TornadoSlotsSymbolData> symbolsSideExperienceData, List<TornadoSlotsMiddleSymbolData> middleSymbolsDataList, List<TornadoSlotsStickyTransitionSymbolData> tornadoStickySymbolDataList) {
			this.winAmount = winAmount;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
			this.tornadoMiddleSymbolData = middleSymbolsDataList;
			this.tornadoStickySymbolData = tornadoStickySymbolDataList;
		}
		
		public TornadoSlotsSideExperienceWin() {
			isAfterLinesWin = true;
		}
		
		public SIDE_WIN_TYPE getSideWinType() {
			return SIDE_WIN_TYPE.TORNADO_SLOTS_WIN;
		}
		
		public WIN_TYPE getWinType() {
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		
		public long getWinAmount() {
			return winAmount;
		}

		public void addExperienceDataToWin(ISpinResult spinResult, IWin win) {
		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			get {return _sideExperienceResultData;}
			set {_sideExperienceResultData = value;}
		}

		public List<TornadoSlotsSymbolData> getSymbolsSideExperienceData() {
			return new List<TornadoSlotsSymbolData>(this.symbolsSideExperienceData);
		}
		
		public List<TornadoSlotsMiddleSymbolData> getMiddleSideExperienceData () {
			return new List<TornadoSlotsMiddleSymbolData> (tornadoMiddleSymbolData);
		}

		public List<TornadoSlotsStickyTransitionSymbolData> getTornadoStickySymbolsData () {
			return new List<TornadoSlotsStickyTransitionSymbolData>(this.tornadoStickySymbolData);
		}
	}
}
