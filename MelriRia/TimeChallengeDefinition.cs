using System;

namespace MelriRia
{
	/// <summary>
	/// One timed challenge: its type, the goal, the time given to complete it, and for symbol
	/// collection challenges the symbols that may be asked for with their own targets.
	/// </summary>
	[Serializable]
	public class TimeChallengeDefinition
	{
		public eTimedChallengeType challengeType = eTimedChallengeType.COLLECT_SYMBOL;
		public int challengeGoal;
		public int timeToComplete;
		public SymbolToCollect[] symbolsToCollect = new SymbolToCollect[0];

		[Serializable]
		public class SymbolToCollect
		{
			public OddsData.SYMBOLS symbol;
			public int target;
		}
	}
}
