/*
 * Flying sack screen given a starting win amount and bet, a coin target position and a close
 * callback that receives a long and a bool, and started by StartMoving.
 */
using UnityEngine;

namespace MelriRia
{
	public interface IFlyingSackScreen
	{
		void setOnClosedAction(System.Action<long, bool> action);
		void setInitialCoinAmount(long winAmount, long totalBet);
		void informAboutCoinTargetPosition(Vector3 targetPosition);
		void StartMoving();
	}
}
