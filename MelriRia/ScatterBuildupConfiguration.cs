using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The scatter build-up (anticipation) of a machine: the symbol counted, how many of it start the
	/// build-up, the reels it is shown on, how far in front of the reels it is drawn, and its sounds.
	/// </summary>
	[Serializable]
	public class ScatterBuildupConfiguration
	{
		public const string AnticipationStartSoundName = "anticipation_start";

		public OddsData.SYMBOLS buildUpSymbol = OddsData.SYMBOLS.SCATTER;
		public int scattersNeededForBuildup = 2;
		public List<int> reelsToShowScatterBuildupOn = new List<int>();
		public float offsetFromReel = 0f;
		public bool hasAnticipationStartSound = false;
		public int numberOfSounds = 1;
	}
}
