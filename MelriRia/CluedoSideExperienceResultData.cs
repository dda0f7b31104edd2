namespace MelriRia
{
	/// <summary>
	/// State of the cluedo game after a round: whether the round started a new game, whether the
	/// game is over and won, the suspects still alive, and the reward of a won game.
	/// </summary>
	public class CluedoSideExperienceResultData : ISideExperienceResultData
	{
		public bool isNewGame;
		public bool isGameOver;
		public bool isWon;
		public int suspectsLeft;
		public long winAmount;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.CLUEDO; }
		}
	}
}
