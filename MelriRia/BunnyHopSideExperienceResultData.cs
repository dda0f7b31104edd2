using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Bunny hop state after a spin: the dice result, the hops made, where the bunny stands, the
	/// board (the reward of each field, in total bets) and whether the spin was a free spin.
	/// </summary>
	public class BunnyHopSideExperienceResultData : ISideExperienceResultData
	{
		public int m_DiceResult;
		public List<BunnyHopSideExperienceMove> m_BunnyMoves = new List<BunnyHopSideExperienceMove>();
		public int m_BunnyPosition;
		public List<int> m_Board = new List<int>();
		public bool m_InFreeSpins;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.BUNNY_HOP_DATA; }
		}
	}
}
