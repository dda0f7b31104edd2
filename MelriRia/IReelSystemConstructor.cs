/*
 * Builds a reel system from machine settings in one Create call.
 */
namespace MelriRia
{
	public interface IReelSystemConstructor
	{
		void Create(MachineSettings machineSettings);
	}
}
