using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows the big, mega or ultra win screen that the machine's WIN_SCREENS_DEFINITIONS name.
	/// </summary>
	public class BigWinScreenFactory
	{
		/// <summary>
		/// With useScenesInsteadOfScreens the screen is the object of the win scene the machine
		/// loaded (found by the prefab name); otherwise the prefab is instantiated under parent.
		/// The definition's sound plays with it.
		/// </summary>
		public static IBigWinScreen Create(MachineSettings machineSettings, BIG_WIN_TYPE bigWinType, long winAmount, GameObject parent, long totalBet, bool isAutoSpin)
		{
			string machineTag = machineSettings.MACHINE_TAG;
			WinScreensDefinitions.WinScreenDefinition definition = getDefinition(machineSettings.WIN_SCREENS_DEFINITIONS, bigWinType);

			GameObject instance = null;
			if (machineSettings.data.useScenesInsteadOfScreens)
			{
				instance = GameObject.Find(definition.mainPrefab);
			}
			else
			{
				GameObject prefab = ResourceManager.sharedManager.LoadPrefab(definition.mainPrefab, machineTag);
				instance = (GameObject)GameObject.Instantiate(prefab);
			}
			instance.transform.parent = parent.transform;

			IBigWinScreen screen = (IBigWinScreen)instance.GetComponent(typeof(IBigWinScreen));
			screen.Construct(bigWinType, winAmount, machineTag, totalBet, isAutoSpin);

			if (!string.IsNullOrEmpty(definition.soundPrefab))
			{
				AudioClip sound = ResourceManager.sharedManager.LoadSound(definition.soundPrefab, machineTag);
				if (sound != null)
				{
					SoundManager.sharedManager().playEffect(sound);
				}
			}
			return screen;
		}

		static WinScreensDefinitions.WinScreenDefinition getDefinition(WinScreensDefinitions definitions, BIG_WIN_TYPE bigWinType)
		{
			switch (bigWinType)
			{
				case BIG_WIN_TYPE.MEGA_WIN:
					return definitions.megaWinScreen;
				case BIG_WIN_TYPE.ULTRA_WIN:
					return definitions.ultraWinScreen;
				default:
					return definitions.bigWinScreen;
			}
		}
	}
}
