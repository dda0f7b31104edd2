using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Marks the container whose content the player swipes through (the race machines of the lobby,
	/// the news stand's promotions); the lobby GUI and the news stand promotions keep a reference
	/// to it.
	/// </summary>
	public class SwipeAnimationComponent : MonoBehaviour
	{
	}
}
