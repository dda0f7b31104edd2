using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the symbols-reward-free-spins experience: targetAmount of the
	/// targetSymbols give freespinsReward free spins, optionally only during free spins.
	/// </summary>
	[Serializable]
	public class SymbolsRewardFreeSpinsConfiguration
	{
		public string[] targetSymbols = new string[0];
		public int targetAmount;
		public int freespinsReward;
		public bool limitToFreeSpins;
	}
}
