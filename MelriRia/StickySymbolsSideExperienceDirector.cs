/*
 * Builds the sticky-symbols win for a spin by gathering the sticky-symbol entries attached to the
 * spin's result symbols. It wraps them, with the reel system and the matching result data, in a
 * StickySymbolsSideExperienceWin. The before-line-display and after-lines hooks run the same
 * gathering, so each returns a win tagged with its own position whenever at least one entry
 * exists, and null otherwise. The remaining hooks return null or false, or do nothing.
 */
using UnityEngine;
using System.Collections.Generic;


namespace MelriRia{
	public class StickySymbolsSideExperienceDirector : ISideExperienceDirector
	{
		ReelSystem reelSystem;
		/// <summary>
		/// When true, gathering sets the spin's bigWinType to NONE as soon as one sticky entry has
		/// a winAmount above zero; nothing here sets it back.
		/// </summary>
		bool disableBigWin;
		public StickySymbolsSideExperienceDirector(ReelSystem reelSystem,bool disable_big_win){

			this.reelSystem =reelSystem;
			disableBigWin = disable_big_win;
		}

		public bool disableSpinEndLines(ISpinResult spinResult){
			return false;
		}

		/// <summary>
		/// Walks every result symbol and every side-experience entry on it, keeping only sticky
		/// entries; the cast relies on entries of that type being
		/// StickySymbolsSideExperienceSymbolData.
		/// </summary>
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult){

			List<StickySymbolsSideExperienceSymbolData> stickySymbolSideExperienceDataArray= new List<StickySymbolsSideExperienceSymbolData>();
			foreach(ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList()){
			
				foreach(ISideExperienceSymbolData symbol_data in symbol.sideExperiences){
					if(symbol_data.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE){
						StickySymbolsSideExperienceSymbolData st_symbol_data = ((StickySymbolsSideExperienceSymbolData) symbol_data);
						stickySymbolSideExperienceDataArray.Add(st_symbol_data);
						if(disableBigWin && st_symbol_data.winAmount>0){
							spinResult.bigWinType = BIG_WIN_TYPE.NONE;
						}
					}
				
				}
			}
			if(stickySymbolSideExperienceDataArray.Count>0){
				// The as-cast yields null when no sticky result data is present or it has another
				// type, and the win is then built with a null resultData.
				StickySymbolResultData resultData = spinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData match)=>{
					return match.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
				}) as StickySymbolResultData ;


				// The win amount is the spin's accumulated side-experience wins, not a sum of the
				// gathered entries' winAmount values.
				return new StickySymbolsSideExperienceWin(SideExperienceWinPosition.BEFORE_LINE_DISPLAY,spinResult.sideExperincesWins,stickySymbolSideExperienceDataArray,reelSystem,spinResult.lineWinAmount,resultData);
			}

			return null;
		}

		public IWin getExperienceWinForPosition(ISpinResult spinResult,SideExperienceWinPosition winPosition){
			return null;
		}

		public IWin getExperienceWinAfterLines(ISpinResult spinResult){

			List<StickySymbolsSideExperienceSymbolData> stickySymbolSideExperienceDataArray= new List<StickySymbolsSideExperienceSymbolData>();
			foreach(ResultSymbolData symbol in spinResult.resultSet.actualSymbolsArray.getResultSymbolsList()){

				foreach(ISideExperienceSymbolData symbol_data in symbol.sideExperiences){
					if(symbol_data.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE){
						StickySymbolsSideExperienceSymbolData st_symbol_data = ((StickySymbolsSideExperienceSymbolData) symbol_data);
						stickySymbolSideExperienceDataArray.Add(st_symbol_data);
						if(disableBigWin && st_symbol_data.winAmount>0){
							spinResult.bigWinType = BIG_WIN_TYPE.NONE;
						}
					}

				}
			}

			if(stickySymbolSideExperienceDataArray.Count>0){
				StickySymbolResultData resultData = spinResult.resultSet.GetSideExperiencesResultData().Find((ISideExperienceResultData match)=>{
					return match.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
				}) as StickySymbolResultData ;
				return new StickySymbolsSideExperienceWin(SideExperienceWinPosition.AFTER_LINE_DISPLAY,spinResult.sideExperincesWins,stickySymbolSideExperienceDataArray,reelSystem,spinResult.lineWinAmount,resultData);
			}
			
			return null;
		}

		public IWin getExperienceWinAfterSpecialSymbolsDisplayed(ISpinResult spinResult){
			return null;
		}

		public void addExperienceDataToWin(ISpinResult spinResult,IWin win){
		
		}

		
	}
}
