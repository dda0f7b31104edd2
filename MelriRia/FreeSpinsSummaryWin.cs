using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The summary shown when a round of free spins ends: what they paid in all and how many were
	/// played.
	/// </summary>
	public class FreeSpinsSummaryWin : IWin
	{
		private readonly long winAmount;
		private readonly int freeSpinsSum;

		public FreeSpinsSummaryWin(long winAmount, int freeSpinsSum)
		{
			this.winAmount = winAmount;
			this.freeSpinsSum = freeSpinsSum;
		}

		public List<ISideExperienceResultData> SideExperienceResultData { get; set; }

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SCATTER;
		}

		public long getWinAmount()
		{
			return winAmount;
		}

		public int getFreeSpinsSum()
		{
			return freeSpinsSum;
		}
	}
}
