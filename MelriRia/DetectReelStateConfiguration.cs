using System;

namespace MelriRia
{
	/// <summary>
	/// Reel patterns the detect-reel-state experience watches for. Each state lists, per reel, the
	/// item identifiers expected from the top row down, and the event it raises when all match.
	/// </summary>
	[Serializable]
	public class DetectReelStateConfiguration
	{
		[Serializable]
		public class ReelState
		{
			public int reelIndex;
			public string[] symbols = new string[0];
		}

		[Serializable]
		public class State
		{
			public string triggerEvent;
			public ReelState[] reelStates = new ReelState[0];
		}

		public State[] states = new State[0];
	}
}
