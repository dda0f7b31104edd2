using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// The lobby's news stand, the panel of promotion items. PandaLobby creates it for the player
	/// once the lobby has its player.
	/// </summary>
	public class PandaNewsStand : MonoBehaviour
	{
		private Player player;

		public void Create(Player player)
		{
			this.player = player;
			gameObject.SetActive(true);
		}
	}
}
