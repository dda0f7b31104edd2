using System.Collections.Generic;
using MelriRia;

/// <summary>
/// One odds table of a machine: its kind, the symbol odds of each reel (one OddsData per reel), the
/// flying sack odds, and for overriding odds how many spins it lasts and how many it has served.
/// </summary>
public class OddsTypeData
{
	public OddsType Type { get; set; }
	public List<OddsData> Odds { get; set; }
	public FlyingSackData FlyingSackOdds { get; set; }
	public int MaxSpinsDuration { get; set; }
	public int CurrentSpinCount { get; set; }

	public OddsTypeData()
	{
		Odds = new List<OddsData>();
	}

	/// <summary>A table whose flying sack odds start at the given defaults.</summary>
	public OddsTypeData(IFlyingSackOdds flyingSackOdds) : this()
	{
		FlyingSackOdds = new FlyingSackData(flyingSackOdds);
	}

	/// <summary>
	/// Makes this table a copy of another that can be changed without changing the other: the reel
	/// odds are copied into this table's own OddsData objects (reused between copies).
	/// </summary>
	public void Copy(OddsTypeData other)
	{
		Type = other.Type;
		MaxSpinsDuration = other.MaxSpinsDuration;
		CurrentSpinCount = other.CurrentSpinCount;
		FlyingSackOdds = other.FlyingSackOdds;
		if (Odds == null)
		{
			Odds = new List<OddsData>();
		}
		if (other.Odds.Count < Odds.Count)
		{
			Odds.RemoveRange(other.Odds.Count, Odds.Count - other.Odds.Count);
		}
		for (int i = 0; i < other.Odds.Count; i++)
		{
			if (Odds.Count <= i)
			{
				Odds.Add(new OddsData(other.Odds[i]));
			}
			else
			{
				Odds[i].Copy(other.Odds[i]);
			}
		}
	}
}
