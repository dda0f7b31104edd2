namespace MelriRia
{
	/// <summary>
	/// Popup that tells the player a new stage (machine) is unlocked and can take them to it.
	/// </summary>
	public interface IStageUnlock
	{
		void ChangeStage(string stageName);
		void Reset();
	}
}
