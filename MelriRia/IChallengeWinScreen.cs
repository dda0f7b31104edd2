/*
 * Challenge win screen that Create builds from a win, challenge data and two close callbacks. It
 * can lock machine play and set up a leaderboard for a player, and it exposes a settable
 * balance-refresh callback.
 */
namespace MelriRia
{
	public interface IChallengeWinScreen
	{
		System.Action onBalanceRefresh { get; set; }
		void Create(ChallengeWin win, ChallengeConstructorData data, System.Action onClose, System.Action onCloseExit);
		void lockMachinePlay();
		void setupLeaderboardForWinScreen(ChallengeConstructorData m_ChallengeConstructorData, Player m_player, System.Action onFBConnect);
	}
}
