/// <summary>
/// Counts of a spin service: paid spins so far, spins since the last flying (small) and diamond
/// (big) sack, and free spins still to play.
/// </summary>
public class SpinCounters
{
	public long NumOfSpins { get; set; }
	public int NumOfSpinsBetweenFlyingSack { get; set; }
	public int NumOfSpinsBetweenDiamondSack { get; set; }
	public int CurrentFreeSpins { get; set; }
}
