namespace MelriRia
{
	/// <summary>
	/// Bunny hop: a board of fields, each worth a number of total bets (BOARD), with the bunny standing
	/// on one of them. A spin that shows the dice symbol (a BONUS symbol) rolls the dice (1 to 6) and
	/// the bunny hops that many fields on, one by one, going round the board; the field it stops on
	/// pays. The hops, the dice, the bunny's place and the board ride on the result data, the dice
	/// symbol carries BunnyHopSideExperienceSymbolData.
	/// </summary>
	public class BunnyHopSideExperience : SideExperienceHooks
	{
		/// <summary>The reward of each field of the board, in total bets (0: an empty field).</summary>
		public static readonly int[] BOARD = { 0, 1, 0, 2, 0, 1, 3, 0, 2, 0, 5, 10 };

		private int m_NumberOfLines;
		private int m_BunnyPosition;

		public BunnyHopSideExperience(SideExperiencesConfiguration.BunnyHopConfiguration configuration, int numberOfLines)
		{
			m_NumberOfLines = numberOfLines;
		}

		public override void ModifyResultSetBeforeCalculation(ResultSet resultSet, long spinNumber, bool stickyWilds, bool isFreeSpin, long bet, int currentFreeSpins)
		{
			ResultSymbolData dice = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().Find(s => s.symbolIdentifier == (int)OddsData.SYMBOLS.BONUS);
			if (dice == null)
			{
				return;
			}
			dice.AddSideExperienceData(new BunnyHopSideExperienceSymbolData());

			var resultData = new BunnyHopSideExperienceResultData();
			resultData.m_DiceResult = UnityEngine.Random.Range(1, 7);
			resultData.m_Board.AddRange(BOARD);
			resultData.m_InFreeSpins = isFreeSpin;
			long totalBet = bet * m_NumberOfLines;
			for (int hop = 1; hop <= resultData.m_DiceResult; hop++)
			{
				m_BunnyPosition = (m_BunnyPosition + 1) % BOARD.Length;
				long reward = hop == resultData.m_DiceResult ? BOARD[m_BunnyPosition] * totalBet : 0;
				resultData.m_BunnyMoves.Add(new BunnyHopSideExperienceMove(m_BunnyPosition, reward));
				m_Reward += reward;
			}
			resultData.m_BunnyPosition = m_BunnyPosition;
			resultSet.AddSideExperienceResultData(resultData);
		}

	}
}
