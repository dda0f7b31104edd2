using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the cluedo (suspect) game: the suspects shown to the player, the door
	/// symbol that plays a round, how many door symbols a round needs, the chance in percent
	/// that the chosen suspect survives to the end, and the reward in total bets for a won game.
	/// </summary>
	[Serializable]
	public class CluedoSideExperienceConfiguration
	{
		public bool hasCluedoSideExperience;
		public List<string> characters = new List<string>();
		public OddsData.SYMBOLS doorSymbol = OddsData.SYMBOLS.BONUS;
		public int doorSymbolsToTrigger = 3;
		public int winChance = 50;
		public int winTotalBetMultiplier = 10;
	}
}
