using System;

namespace MelriRia
{
	/// <summary>
	/// The component on the "StageLoader" prefab that LoadingManager instantiates to load a stage
	/// behind a loading animation.
	/// </summary>
	public interface IStageLoader
	{
		/// <summary>
		/// Raised when the loading animation has finished.
		/// </summary>
		event Action onLoadingAnimationComplete;

		void LoadStage(string stageName, StageOpenTriggerType triggerType);
	}
}
