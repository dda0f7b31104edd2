namespace MelriRia
{
	/// <summary>
	/// The moment at which a side experience displayer is asked for stage data to keep. Leaving
	/// the machine is the only such moment.
	/// </summary>
	public enum MachineStageDataContext
	{
		EXIT_MACHINE
	}
}
