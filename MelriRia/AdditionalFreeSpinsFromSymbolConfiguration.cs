using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the additional-free-spins-from-symbol experience: the symbols that can
	/// carry extra free spins, and the weighted table of how many free spins one symbol gives.
	/// </summary>
	[Serializable]
	public class AdditionalFreeSpinsFromSymbolConfiguration
	{
		public bool hasAdditionalFreeSpinsFromSymbol;
		public List<OddsData.SYMBOLS> symbolsList = new List<OddsData.SYMBOLS>();
		public List<FreeSpinsOdds> Oddslist = new List<FreeSpinsOdds>();

		/// <summary>
		/// One entry of the table: m_FreeSpins free spins, drawn with weight m_Odds.
		/// </summary>
		[Serializable]
		public class FreeSpinsOdds
		{
			public int m_FreeSpins;
			public int m_Odds;
		}
	}
}
