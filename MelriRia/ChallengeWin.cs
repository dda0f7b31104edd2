namespace MelriRia
{
	/// <summary>
	/// One step of a challenge's progress: the score before and after, the milestones the step
	/// reached (indexes 0 to 2) and the coins they paid.
	/// </summary>
	public class ChallengeWin
	{
		public int previousAccumulated;
		public int accumulated;
		public int[] completedMilestones;
		public long reward;

		public ChallengeWin(int previousAccumulated, int accumulated, int[] completedMilestones, long reward)
		{
			this.previousAccumulated = previousAccumulated;
			this.accumulated = accumulated;
			this.completedMilestones = completedMilestones;
			this.reward = reward;
		}

		public bool hasCompletedMilestone
		{
			get { return completedMilestones.Length > 0; }
		}
	}
}
