using System;

namespace MelriRia
{
	/// <summary>
	/// A lobby's trail (a map of chapters and challenges). The lobby sets it up, forwards the stage
	/// download events to it and opens the stages it asks for through onStageOpen
	/// (stage name, player, the lobby that asked).
	/// </summary>
	public interface ITrailManager
	{
		Action<string, Player, object> onStageOpen { get; set; }

		Action onFBConnect { get; set; }

		void setupTrail(AbstractLobbyGUI lobbyGUI, Lobby lobby, TrailData playerTrailData, Player player, LobbyStageSettings lobbyStageSettings);

		void setTrailChapters();

		void resolveStageData(IStageData stageData);

		void onSyncFromServer();

		void onLoadingaAnimationComplete();

		void onStageDownloadStarted(string stageName);

		void onDownloadProgressChange(string stageName, float progress);

		void onDownloadCompleted(string stageName, bool downloadSucceeded, string downloadInfo);
	}
}
