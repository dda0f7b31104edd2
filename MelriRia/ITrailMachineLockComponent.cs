using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Contract for the machine banner of a trail challenge, which locks the machine when the
	/// challenge is done but the machine is not open to the player.
	/// </summary>
	public interface ITrailMachineLockComponent
	{
		void setMachineComponent(PandaTrailChallengesData challengeData);
		void setPlayerDetails(int playerLevel, long playerBalance, bool balanceTierState);
		bool getShouldDisablePlay();
		GameObject getGameObject();
	}
}
