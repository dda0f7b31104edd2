/*
 * Side-experience data that carries per-symbol population odds and a matching list of their
 * identifiers, read by SymbolPopulationOddsReelSystem.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

namespace MelriRia{
	public class SymbolPopulationOddsSymbolData : ISideExperienceSymbolData
	{
		/// <summary>
		/// Keeps the given list itself and copies its identifiers in the same order; both lists
		/// have public setters, so reassigning one does not update the other.
		/// </summary>
		public SymbolPopulationOddsSymbolData(List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> symbolPopulationList){
			SymbolPopulationList = symbolPopulationList;

			// Retrieve just the item keys
			SymbolsIdentifiersList = new List<string> ();
			foreach(SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds symbol_pop in symbolPopulationList){
				SymbolsIdentifiersList.Add (symbol_pop.itemIdentifier);
			}
		}

		public List<SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds> SymbolPopulationList{ get; set; }
		public List<string> SymbolsIdentifiersList{get; set;}

		public int getPopulationOdds(string identifier){
			// Returns the odds of the first entry with a matching identifier, or 0 when none
			// matches.
			SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds symbol_data = SymbolPopulationList.Find((SymbolPopulationOddsSideExperienceConfiguration.SymbolPopulationOdds x) =>{ return x.itemIdentifier == identifier;} );
			if(symbol_data != null){
				return symbol_data.odds;
			}
			return 0;
		}

		public SideExperienceDataType type{get{ return SideExperienceDataType.SYMBOL_POPULATION_ODDS_DATA; }}
	}
}
