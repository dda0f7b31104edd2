/*
 * Machine jackpot display held in a settable GameObject. Jackpots are set, refreshed and updated
 * for a bet, including on a jackpot win, and a float tick counter drives a bool-returning update.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IJackpotMachineComponent
	{
		GameObject jackpotMachineGUIObjet { get; set; }
		void setJackpots(long bet);
		void setJackpotsOnJackpotWin(JackpotWin jackpotWin, long bet);
		void refreshJackpots(long bet);
		bool updateOnTick(float jackpotTickCounter);
		void setJackpotGUI();
		void updateOnSpin(long bet);
	}
}
