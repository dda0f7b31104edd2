using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The progressive jackpot bar of a machine. The machine itself raises, resets and shows the
	/// bronze, silver and gold amounts (through MachineGUI.setProgressiveJackpotAmount and
	/// setProgressiveJackpotStatus), so this only makes the machine GUI's jackpot bar visible;
	/// its other calls have nothing left to do.
	/// </summary>
	public class ProgressiveJackpotMachineComponent : IJackpotMachineComponent
	{
		public GameObject jackpotMachineGUIObjet { get; set; }

		public void setJackpotGUI()
		{
			if (jackpotMachineGUIObjet != null)
			{
				jackpotMachineGUIObjet.SetActive(true);
			}
		}

		public void setJackpots(long bet)
		{
		}

		public void setJackpotsOnJackpotWin(JackpotWin jackpotWin, long bet)
		{
		}

		public void refreshJackpots(long bet)
		{
		}

		/// <summary>The machine ticks progressive jackpots itself, so no tick is taken here.</summary>
		public bool updateOnTick(float jackpotTickCounter)
		{
			return false;
		}

		public void updateOnSpin(long bet)
		{
		}
	}
}
