using System.Collections.Generic;
using MelriRia;

/// <summary>
/// What every spin service holds: the machine's settings, its odds service, its side experiences
/// (called on every spin in list order) and the player whose balance and score it changes.
/// </summary>
public abstract class AbstractSpinService
{
	protected MachineSettings machineSettings;
	protected IOddsService oddService;
	protected List<ISideExperience> sideExperiences = new List<ISideExperience>();
	protected IPlayer player;

	/// <summary>The player the spins charge and pay.</summary>
	public virtual void setPlayer(IPlayer player)
	{
		this.player = player;
	}
}
