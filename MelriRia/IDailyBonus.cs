/*
 * Daily bonus built from a player and the lobby GUI, then shown with a close callback.
 */
namespace MelriRia
{
	public interface IDailyBonus
	{
		void Construct(Player player, AbstractLobbyGUI lobbyGui);
		void Show(System.Action onClose);
	}
}
