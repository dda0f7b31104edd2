/*
 * Builds the collect and reveal win that is shown after line wins. The other hooks return null or
 * false, or do nothing. getExperienceWinAfterLines gathers every per-symbol entry of this type
 * from the result symbols within the dimensions. It then takes the spin-level result entry of the
 * same type and wraps both in a SymbolCollectAndRevealSideExperienceWin.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public sealed class SymbolCollectAndRevealSideExperienceDirector : ISideExperienceDirector
	{
		public IWin getExperienceWinBeforeLineDisplay(ISpinResult spinResult)
		{
			return null;
		}
		
		public IWin getExperienceWinAfterLines (ISpinResult spinResult)
		{
			List<ResultSymbolData> resultSymbolData= spinResult.resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
			
			List<SymbolCollectAndRevealSideExperienceSymbolData> symbolSideExperienceData = new List<SymbolCollectAndRevealSideExperienceSymbolData>();
			SymbolCollectAndRevealSideExperienceResultData resultData = null;
			
			foreach ( ResultSymbolData resultSymboldata in resultSymbolData )
			{
				foreach ( ISideExperienceSymbolData sideExperience in resultSymboldata.sideExperiences )
				{
					if ( sideExperience.type == SideExperienceDataType.SYMBOLCOLLECTANDREVEAL_DATA )
					{
						SymbolCollectAndRevealSideExperienceSymbolData symbolCollectAndRevealSideExperienceData;
					
						// The cast depends on the type tag matching the concrete class. An entry
						// tagged with this type but built as another class throws here.
						symbolCollectAndRevealSideExperienceData = (SymbolCollectAndRevealSideExperienceSymbolData)sideExperience;
						symbolSideExperienceData.Add(symbolCollectAndRevealSideExperienceData);
					}
				}
			}
			
			var sideExperienceResultData = spinResult.resultSet.GetSideExperiencesResultData();
			
			// If several result entries carry this type, the last one is kept.
			foreach (var result in sideExperienceResultData)
			{
				if (result.type == SideExperienceDataType.SYMBOLCOLLECTANDREVEAL_DATA)
				{
					resultData = (SymbolCollectAndRevealSideExperienceResultData)result;
				}
			}
			
			// A win is built when either part exists. Its result data may therefore be null while
			// symbols were found, or its symbol list may be empty while result data exists.
			if ( symbolSideExperienceData.Count > 0 || resultData != null )
			{
				return new SymbolCollectAndRevealSideExperienceWin( symbolSideExperienceData, resultData );
			}
			
			return null;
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
            // Returning false leaves spin-end line display enabled for every spin.
            return false;
		}
	}
}
