namespace MelriRia
{
	/// <summary>
	/// The machine's line system. The machine creates it when it sets up its stage; the win lines
	/// themselves come from LineDefinitions and are drawn by the view, so nothing is called on it.
	/// </summary>
	public class LineSystem
	{
	}
}
