/// <summary>
/// Options of one spin; by default the spin takes its total bet from the player's balance.
/// </summary>
public class SpinOptions
{
	public bool removeTotalBetFromBalance = true;
}
