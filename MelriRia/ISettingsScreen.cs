/*
 * Settings screen constructed with a tag, a device ID, a player and an optional what's-new button.
 * It exposes a write-only close action and a more-coins callback.
 */
namespace MelriRia
{
	public interface ISettingsScreen
	{
		System.Action OnCloseAction { set; }
		void Construct(string resourceRequestTag, string device_id, IPlayer player, bool hasWhatsNewButton = true);
		void onClose();
		System.Action onMoreCoins { get; set; }
	}
}
