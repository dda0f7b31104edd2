using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// What the trail map remembers across scene changes while the game runs: the node last opened
	/// and whether the player comes back from its machine. It lives on its own object that is
	/// kept when scenes change.
	/// </summary>
	public class PandaTrailPersistentData : MonoBehaviour
	{
		public bool previousStageIsMachine;
		public int lastPlayedChapterID;
		public int lastPlayedNodeID;

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
