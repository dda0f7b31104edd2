using MelriRia;

/// <summary>
/// Cascade rule where the winning symbols burst and new symbols appear in their own cells: the
/// other symbols stay where they are.
/// </summary>
public class BurstingLogic : CascadingLogic
{
	protected override ResultSymbolData[][] layOut(ResultSymbolData[][] symbols, bool[][] cleared)
	{
		ResultSymbolData[][] burst = new ResultSymbolData[symbols.Length][];
		for (int reel = 0; reel < symbols.Length; reel++)
		{
			burst[reel] = new ResultSymbolData[symbols[reel].Length];
			for (int row = 0; row < symbols[reel].Length; row++)
			{
				burst[reel][row] = cleared[reel][row] ? null : symbols[reel][row];
			}
		}
		return burst;
	}
}
