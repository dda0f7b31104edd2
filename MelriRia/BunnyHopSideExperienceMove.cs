namespace MelriRia
{
	/// <summary>
	/// One hop of the bunny: the board field it lands on and the coins that field gives.
	/// </summary>
	public class BunnyHopSideExperienceMove
	{
		public int Position { get; private set; }
		public long Reward { get; private set; }

		public BunnyHopSideExperienceMove(int position, long reward)
		{
			Position = position;
			Reward = reward;
		}
	}
}
