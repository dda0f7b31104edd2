/*
 * Holds a single float scroll position for the lobby, starting at zero.
 */
using UnityEngine;

public class CleopatraSlotsLobbyPersistentData : MonoBehaviour {
	public float scrollPos = 0f;
}
