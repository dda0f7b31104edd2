/*
 * Marker added to each cell chosen for a second strike, tagged SECOND_STRIKE_DATA. isPlacedSymbol
 * tells the next spin to give that cell the picked type's dimensions. The symbol field starts null
 * and is not set here.
 */
using SimpleJSON;
using UnityEngine;


namespace MelriRia {
	public class SecondStrikeSymbolData : ISideExperienceSymbolData 
	{
		public Symbol symbol;

		public SecondStrikeSymbolData(bool is_placed_symbol)
		{
			isPlacedSymbol = is_placed_symbol;
		}

		public bool isPlacedSymbol { get; private set; }
		
		#region ISideExperienceSymbolData implementation
		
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
