/*
 * Holds one balance tier's settings: its number, the inclusive balance range that selects it, and
 * the bet index range it allows.
 */
namespace MelriRia
{
	public class BalanceTierDefinitions
	{
		public int balanceTier;
		public long minBalance;
		/// <summary>
		/// The tier lookup treats -1 as having no upper bound.
		/// </summary>
		public long maxBalance;
		public int minBetIndex;
		public int maxBetIndex;
		

		public BalanceTierDefinitions (int tier, long minBalance, long maxBalance, int minBetIndex, int maxBetIndex)
		{
			balanceTier = tier;
			this.minBalance = minBalance;
			this.maxBalance = maxBalance;
			this.minBetIndex = minBetIndex;
			this.maxBetIndex = maxBetIndex;
		}
	}
}
