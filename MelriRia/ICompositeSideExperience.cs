/*
 * Side experience for composite spins with hooks before and after result calculation. It reports
 * active and initial machine IDs, decides scatter rewards per result set, and adds its initial
 * data to a composite result set.
 */
namespace MelriRia
{
	public interface ICompositeSideExperience : ISideExperience
	{
		void beforeResultCalculation();
		void afterResultCalculation(CompositeSpinResult compResult, long bet, long totalBet);
		int[] getActiveMachinesIDs();
		int[] getInitialStateMachineIDs();
		bool shouldRewardScatter(ResultSet resultSet);
		void addSideExperienceInitialData(CompositeResultSet resultSet);
	}
}
