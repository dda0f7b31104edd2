/*
 * Holds a single operation that sends a competition update.
 */
namespace MelriRia
{
	public interface ICompetitionManager
	{
		void sendCompetitionUpdate();
	}
}
