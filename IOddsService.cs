using System.Collections.Generic;
using MelriRia;

/// <summary>
/// Gives a machine's symbol odds: the table that applies to the next spin, the flying sack odds, and
/// the odds id reported with each spin; it asks the server for new odds now and then.
/// </summary>
public interface IOddsService
{
	/// <summary>Registers a side experience's odds parser (null is ignored).</summary>
	void addSideExperienceParser(ISideExperienceOdds sideExperienceOddsToAdd);
	OddsTypeData getCurrentOdds(SpinCounters spinCounters, bool inFreeSpins);
	FlyingSackData getSackOdds();
	string getOddsId();
	void pollOdds(IPlayer player, int lines);
	/// <summary>Counts a spin played on time-limited (overriding) odds.</summary>
	void IncrementSpin();
}
