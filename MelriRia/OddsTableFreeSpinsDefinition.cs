namespace MelriRia
{
	/// <summary>
	/// One odds table that the odds-table-change experience may pick for the next round of free
	/// spins; the picked one rides on the result (OddsTableChangeForFreeSpinsSymbolData) so a
	/// follow-up spin replays it. symbolOddsIdentifier names the table among the machine's symbol
	/// odds tables (MachineSettings.symbolOddsTables), as the odds service loads them.
	/// </summary>
	public class OddsTableFreeSpinsDefinition
	{
		public string symbolOddsIdentifier;

		public OddsTableFreeSpinsDefinition(string symbolOddsIdentifier)
		{
			this.symbolOddsIdentifier = symbolOddsIdentifier;
		}
	}
}
