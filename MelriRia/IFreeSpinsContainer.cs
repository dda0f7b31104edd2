/*
 * Free spins counter display that sets its count and position and animates added spins for a
 * machine tag, each with an optional gift flag. It also reports whether it is active and whether
 * the spin button should be hidden.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IFreeSpinsContainer
	{
		void setFreeSpins(int freeSpins, bool isGift = false);
		void setPosition(Vector3 position);
		void playAddedFreeSpinsAnimation(int freeSpins, string machineTag, bool isGift = false);
		bool shouldHideSpinButton { get; }
		bool isFreeSpinsContainerActive { get; }
	}
}
