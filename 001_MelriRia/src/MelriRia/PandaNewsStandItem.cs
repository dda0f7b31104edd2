using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One item (page) of the lobby's news stand showing a promotion. While lockOnSwipe is set (for
	/// example during the download its promotion started) the stand must not swipe away from it.
	/// </summary>
	public class PandaNewsStandItem : MonoBehaviour
	{
		public bool lockOnSwipe;
	}
}
