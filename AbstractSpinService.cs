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

	/// <summary>
	/// The player the spins charge and pay. The lucky call is built with the service, before it
	/// has a player: it gets the player here.
	/// </summary>
	public virtual void setPlayer(IPlayer player)
	{
		this.player = player;
		foreach (ISideExperience sideExperience in sideExperiences)
		{
			LuckyCallExperience luckyCall = sideExperience as LuckyCallExperience;
			if (luckyCall != null) luckyCall.setPlayer(player);
		}
	}
}
