/*
 * Screen built in one Create call from challenge texts, progress values, a reward type and an int
 * callback.
 */
namespace MelriRia
{
	public interface IChallengeNodeScreen
	{
		void Create(string title, string goalInfo, string goalNumber, string challengeNumber, int progress, int progressGoal, int rewardType, System.Action<int> action);
	}
}
