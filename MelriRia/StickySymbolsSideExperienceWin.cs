/*
 * Sticky-symbols win passed from the director to the displayer, which reads its position to pick
 * the animation path and its reel system for before-line animations.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia{
	public class StickySymbolsSideExperienceWin : IWin,ISideExperienceWin
	{
		/// <summary>
		/// Set from the spin's accumulated side-experience wins in the director and returned by
		/// getWinAmount.
		/// </summary>
		long winAmount;
		List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData;
		public ReelSystem reelSystem;

		/// <summary>
		/// Separate from resultData; only the property below reads or writes it.
		/// </summary>
		List<ISideExperienceResultData> _sideExperienceResultData;
	
		public StickySymbolsSideExperienceWin(SideExperienceWinPosition position, long winAmount,List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData,ReelSystem reelSystem,long line_win,StickySymbolResultData result_data = null){
			this.position = position;
			this.reelSystem = reelSystem;
			this.winAmount = winAmount;
			this.lineWin = line_win;
			this.symbolsSideExperienceData = symbolsSideExperienceData;
			resultData = result_data;
		}

		public SideExperienceWinPosition position{ get; private set; }
		/// <summary>
		/// lineWin is set from the line win passed to the constructor.
		/// </summary>
		public long lineWin{ get; private set; }
		public StickySymbolResultData resultData{ get; private set; }

		public SIDE_WIN_TYPE getSideWinType(){
			return SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN;
		}

		public WIN_TYPE getWinType(){
			return WIN_TYPE.SIDE_EXPERIENCE;
		}
		public long getWinAmount(){
			return winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData {
			get {
				return _sideExperienceResultData;
			}
			set {
				_sideExperienceResultData = value;
			}
		}

		/// <summary>
		/// Returns a new list with the same entries, so callers can add or remove items without
		/// changing this win's list, while the entries themselves stay shared.
		/// </summary>
		public List<StickySymbolsSideExperienceSymbolData> getSymbolsSideExperienceData(){
			return new List<StickySymbolsSideExperienceSymbolData>(symbolsSideExperienceData);
		}
	}
}
