using System;

namespace MelriRia
{
	/// <summary>
	/// A stage of the application (the connection screen, a lobby, a machine). AppEnvironment keeps
	/// exactly one current stage and replaces it through these calls.
	/// </summary>
	public interface IStage
	{
		void open(Action onCompletion);

		void close(Action onCompletion);

		void setStageTransitionButtonsEnabledStatus(bool isEnabled);

		void setPlayer(Player player);

		string getStageName();

		void setOpenTriggerType(StageOpenTriggerType openTriggerType);

		void setStageData(IStageData data);

		IStageData getStageData();

		/// <summary>
		/// True when the stage handled the back press itself.
		/// </summary>
		bool OnBackButtonPress();
	}
}
