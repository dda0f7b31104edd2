/*
 * Holds the outcome of a scatter win: its amount, free-spin adjustments and optional
 * side-experience data, with its type fixed to SCATTER at construction.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ScatterWin : IWin
	{
		private WIN_TYPE winType;

		private long winAmount;

		private int additionalFreeSpins;

		private int decreaseFreeSpins;

		private List<ISideExperienceResultData> _sideExperienceResultData;

		public ScatterWin(long winAmount, bool hasWinningSymbolsCombination = true)
		{
			winType = WIN_TYPE.SCATTER;
			this.winAmount = winAmount;
			// Defaults to true when the caller does not say otherwise, and can only be set here.
			HasWinningSymbolsCombination = hasWinningSymbolsCombination;
		}

		public int AdditionalFreeSpins
		{
			get
			{
				// A negative count is clamped to 0 and written back, so reads never return below
				// zero; DecreaseFreeSpins has no such clamp.
				if (additionalFreeSpins < 0)
				{
					additionalFreeSpins = 0;
				}
				return additionalFreeSpins;
			}
			set
			{
				additionalFreeSpins = value;
			}
		}

		public int DecreaseFreeSpins
		{
			get
			{
				return decreaseFreeSpins;
			}
			set
			{
				decreaseFreeSpins = value;
			}
		}

		public bool HasWinningSymbolsCombination { get; private set; }

		public WIN_TYPE getWinType()
		{
			return winType;
		}

		public long getWinAmount()
		{
			return winAmount + additionalFreeSpins;
		}

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get
			{
				return _sideExperienceResultData;
			}
			set
			{
				_sideExperienceResultData = value;
			}
		}
	}
}
