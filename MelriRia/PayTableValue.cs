namespace MelriRia
{
	/// <summary>
	/// The pays of one symbol of one kind, indexed by number of matches minus one (values[2] is what
	/// three of a kind gives).
	/// </summary>
	public class PayTableValue
	{
		/// <summary>
		/// How a pay is read: a multiple of the line bet, a count awarded by a special symbol (free
		/// spins, bonus multiplier, jackpot share, mystery box multiplier), or the least number of
		/// matches that pays.
		/// </summary>
		public enum PayTableValueType
		{
			BET_MULTIPLIER,
			NUMOFMATCHES,
			MIN_MATCH,
		}

		public PayTableValueType type;
		public long[] values;

		public PayTableValue(PayTableValueType type, long[] values)
		{
			this.type = type;
			this.values = values;
		}
	}
}
