using System;

namespace MelriRia
{
	/// <summary>
	/// The prefab and sound of each big-win screen of a machine.
	/// </summary>
	[Serializable]
	public class WinScreensDefinitions
	{
		/// <summary>One win screen: its prefab and the sound prefab played with it.</summary>
		[Serializable]
		public class WinScreenDefinition
		{
			public string mainPrefab;
			public string soundPrefab;
		}

		public WinScreenDefinition bigWinScreen = new WinScreenDefinition();
		public WinScreenDefinition megaWinScreen = new WinScreenDefinition();
		public WinScreenDefinition ultraWinScreen = new WinScreenDefinition();
	}
}
