using System;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the jackpot side experience: the chance (0 to 1) of a jackpot spin and
	/// the weights of the jackpot types drawn then.
	/// </summary>
	[Serializable]
	public class JackpotSideExperienceConfiguration
	{
		public bool hasJackpotSideExperience;
		public float jackpotSideExperienceProbability;
		public int[] jackpotProbabilities = new int[0];
	}
}
