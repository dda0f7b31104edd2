using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Machine settings of the wonderland magic experience: the reels mirrored and the reel they
	/// mirror, the free spins given, and the odds table identifier used for the feature.
	/// </summary>
	[Serializable]
	public class WonderlandMagicSideExperienceConfigurations
	{
		public bool hasExperience;
		public List<int> ReelsToMirrorList = new List<int>();
		public int MirroredReel;
		public int FreeSpinsReward;
		public string FeatureTableOddsIdentifier;
	}
}
