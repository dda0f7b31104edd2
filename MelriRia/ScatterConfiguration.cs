using System;

namespace MelriRia
{
	/// <summary>
	/// A machine's scatter (free spins) settings: the screen shown when free spins are won and its
	/// delay, the summary screen at their end, the free spins a retrigger adds, and whether free spins
	/// give experience.
	/// </summary>
	[Serializable]
	public class ScatterConfiguration
	{
		public string scatterScreenName = "WinScatterScreen";
		public string scatterSceneName = string.Empty;
		public float showDelay = 0f;
		public bool hasScatterSummaryScreen = false;
		public bool hasRetrigger = false;
		public int freeSpinsRetrigger = 0;
		public bool addExperienceDuringFreeSpins = true;
	}
}
