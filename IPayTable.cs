using System.Collections.Generic;
using MelriRia;

/// <summary>
/// What each symbol pays for a number of matches; match counts are passed zero-based (0 is one
/// symbol, 2 is three of a kind).
/// </summary>
public interface IPayTable
{
	/// <summary>Pays of mixed-symbol combinations.</summary>
	CombinationConfiguration combinationConfiguration { get; }
	/// <summary>Win of a line of the symbol: its bet multiplier for the matches times the line bet.</summary>
	long getBetMultiplierWin(OddsData.SYMBOLS symbol, long bet, int matchIndex);
	/// <summary>The symbol's pay of the given kind for the matches, 0 when it has none.</summary>
	long getPayTableValue(OddsData.SYMBOLS symbol, PayTableValue.PayTableValueType valueType, int matchIndex);
	/// <summary>Every kind of pay the symbol has.</summary>
	List<PayTableValue> getPaytableValues(OddsData.SYMBOLS symbol);
	/// <summary>Line wins up to this many line bets are small wins (for the win sound).</summary>
	int lowPayoutThreshold { get; }
	/// <summary>Line wins up to this many line bets are medium wins; above it they are big.</summary>
	int highPayoutThreshold { get; }
}
