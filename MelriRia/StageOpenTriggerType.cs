namespace MelriRia
{
	/// <summary>
	/// Why a stage is being opened: at the application's start, or by leaving another stage. Stages
	/// and lobby GUIs use it to decide, for example, whether to play their opening animation.
	/// </summary>
	public enum StageOpenTriggerType
	{
		OnApplicationLaunch,
		OpenedFromAnotherStage
	}
}
