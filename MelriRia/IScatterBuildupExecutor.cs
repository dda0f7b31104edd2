/*
 * Scatter buildup effects, initialised with settings and a line drawer, started per reel with a
 * stage and duration, and able to stop earlier buildups.
 */
namespace MelriRia
{
	public interface IScatterBuildupExecutor
	{
		void StopPreviousBuildups();
		void StartScatterBuildup(Reel reel, int scatterStage, float duration);
		void Init(MachineSettings settings, LineDrawer m_LineDrawer);
	}
}
