using MelriRia;

/// <summary>
/// Pay table of a cascading machine: each cascade step is paid from the same table as a fresh spin,
/// the free-spin table during free spins.
/// </summary>
public class CascadingPayTable : PayTable
{
	public CascadingPayTable(MachineSettings machineSettings, bool isFreeSpinPayTable)
		: base(machineSettings, isFreeSpinPayTable)
	{
	}
}
