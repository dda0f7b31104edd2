/*
 * Lobby extension created from a player and lobby stage settings that also handles inbox clicks.
 */
namespace MelriRia
{
	public interface ILobbyExtension
	{
		void Create(Player player, LobbyStageSettings settings);
		void OnInboxClicked();
	}
}
