/*
 * Builds the scatter-win screen named in the machine settings. With useScenesInsteadOfScreens it
 * finds an object of that name already in the scene; otherwise it instantiates the machine's
 * prefab of that name. Either way, the IScatterWinScreen component is constructed with the win and
 * callback, parented under parent, and given the auto-spin flag.
 */
using System;
using UnityEngine;

namespace MelriRia
{
	public class ScatterWinScreenFactory
	{

		public static IScatterWinScreen Create(MachineSettings machineSettings, IWin win, GameObject parent, Action onComplete, bool isAutoSpin)
		{
			string machineTag = machineSettings.MACHINE_TAG;
			string name = machineSettings.data.scatterConfiguration.scatterScreenName;

			GameObject instance = null;

			if(machineSettings.data.useScenesInsteadOfScreens)
			{
				instance = GameObject.Find(name);
			}

			IScatterWinScreen component = null;

			if(machineSettings.data.useScenesInsteadOfScreens)
			{
				component = instance.GetComponent<IScatterWinScreen>();
				component.Construct (machineSettings, win, onComplete);
				instance.transform.parent = parent.transform;
			}
			
			if (!String.IsNullOrEmpty (name) && !machineSettings.data.useScenesInsteadOfScreens) {
                GameObject prefab = ResourceManager.sharedManager.LoadPrefab(name, machineTag);
				instance = (GameObject)GameObject.Instantiate (prefab);
				component = instance.GetComponent<IScatterWinScreen> ();
				component.Construct (machineSettings, win, onComplete);
				instance.transform.parent = parent.transform;
			}

            component.IsAutoSpin = isAutoSpin;

			return component;
		}
	}
}
