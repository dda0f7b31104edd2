namespace MelriRia
{
	/// <summary>
	/// Swaps a machine's backgrounds for its free spins and puts them back afterwards.
	/// </summary>
	public interface IBackgroundChanger
	{
		void ChangeBackground();
		void RestoreBackground();
	}
}
