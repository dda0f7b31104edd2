using System.Collections.Generic;
using MelriRia;

/// <summary>
/// Rule of a cascading machine: whether a calculated step goes on to another step, which cells of
/// the grid are cleared for it, and how the cleared grid is laid out before new symbols fill it.
/// </summary>
public interface ICascadeLogic
{
	/// <summary>Starts a new sequence (a fresh spin).</summary>
	void reset();
	void addExtension(ICascadeLogicExtension extension);
	bool shouldCollapse(CascadingSpinResult results);
	/// <summary>The grid with the cleared cells set to null, indexed [reel][row].</summary>
	ResultSymbolData[][] collapseResultSet(ResultSymbolData[][] symbols, List<WinningSymbolsCombination> lineWins);
	/// <summary>Tells the grid of a step which cells of the previous grid were cleared (CASCADE_MACHINE data).</summary>
	void addDataToResultSet(ResultSet resultSet);
}
