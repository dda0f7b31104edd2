/*
 * Tracks a tier system driven by the player's balance. It is set up from a balance, updated on
 * balance changes, and reports the current tier, progress, bet-index limits and tier changes
 * through a callback.
 */
namespace MelriRia
{
	public interface IBalanceTierComponent
	{
		float getCurrentProgress(long balance);
		bool isMaxTier();
		int getCurrentTier();
		int getTierMinBetIndex();
		int getTierMaxBetIndex();
		void setupTierSystem(long balance);
		void onplayerBalanceChange(long newBalance);
		System.Action<int, int, int, bool> onTierChange { get; set; }
	}
}
