/*
 * Record of one second-strike outcome. winningSymbol is the picked type on a lucky spin, otherwise
 * -1. symbolData lists the markers placed on chosen cells and is empty when the spin was not
 * lucky. otherSymbols holds this spin's winning types other than winningSymbol.
 */
using SimpleJSON;
using UnityEngine;


namespace MelriRia {
	public class SecondStrikeResultData : ISideExperienceResultData 
	{
		public SecondStrikeResultData(int winningSymbol, SecondStrikeSymbolData[] symbolData, int[] otherSymbols) 
		{
			this.symbolData = symbolData;
			this.winningSymbol = winningSymbol;
			this.otherSymbols = otherSymbols;
		}
		
		public int winningSymbol { get; private set; }
		
		public int[] otherSymbols { get; private set; }
		
		public SecondStrikeSymbolData[] symbolData { get; private set; }
		
		#region ISideExperienceResultData implementation
		
		public SideExperienceDataType type 
		{
			get
			{
				return SideExperienceDataType.SECOND_STRIKE_DATA;
			}
		}
		
		#endregion
	}
}
