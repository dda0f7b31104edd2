namespace MelriRia
{
	/// <summary>
	/// Data a fixed-option bonus generator draws in advance for the bonus game to play out.
	/// </summary>
	public interface IBonusResultData
	{
	}
}
